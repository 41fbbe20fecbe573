/*
 * Builds each shadow match round from pooled shape pieces held in six group objects. GenerateNew
 * picks the answer index and fills every group with identical copies of the same random pieces. It
 * then moves one random piece in each group, so each group gets its own change, and leaves the
 * answer group free and visible while the others go hidden into their answer holders. ShowQuestion
 * places the answer group in its holder too and shows all six groups; ReturnChildToPool sends
 * every piece back to its pool holder by clone name and detaches the groups for the next round.
 */
using System.Collections.Generic;

using UnityEngine;

//----------------------------------------
// Map generator for shadow match.
//
public class LevelGeneratorTwo
{
	/// <summary>
	/// Index of the correct group, from 0 to 5; the click handler compares it with the clicked
	/// object's name parsed as an integer.
	/// </summary>
	public int answer;

	GameManagerTwo p_gameManager;

	/// <summary>
	/// Pieces per group; SetNumberofShape raises it.
	/// </summary>
	int p_numberofShape = 4;
	/// <summary>
	/// Number of groups and answer slots, so answerHolder needs at least this many entries.
	/// </summary>
	int p_numberofAnswer = 6;

	public List<GameObject> questionShape = new List<GameObject>( );

	//----------------------------------------
	// Initialisation.
	public void Init ( GameObject gameManager )
	{
		p_gameManager = gameManager.GetComponent<GameManagerTwo>( );

		for ( int i = 0; i < p_numberofAnswer; i++ )
		{
			// Groups are named by their index, e.g. "3", so a name can be parsed back to the
			// index.
			GameObject shape = new GameObject( i.ToString( ));
			shape.transform.position = Vector3.zero;

			questionShape.Add( shape );
		}
	}

	//----------------------------------------
	// Generate a whole new map.
	public void GenerateNew ()
	{
		// Hides the whole answer area while the new set is built.
		p_gameManager.answerHolder[0].transform.parent.gameObject.SetActive( false );
		int numberofShape = p_numberofShape;
		answer = Random.Range( 0, p_numberofAnswer );

		for ( int i = 0; i < numberofShape; i++ )
		{
			// One pose and one shape kind per piece, shared by every group, so all six groups
			// start as copies.
			Quaternion rotation = Quaternion.AngleAxis( Random.Range( 0.0f, 360.0f ), Vector3.forward );
			Vector3 direction = new Vector3( Random.Range( -1.0f, 1.0f ), Random.Range( -2.0f, 2.0f ), 0.0f );

			int num = Random.Range( 0, p_gameManager.poolManager.shape.Length );
			for ( int j = 0; j < p_numberofAnswer; j++ )
			{
				GameObject shape = p_gameManager.poolManager.GetPooledObject(
					p_gameManager.poolManager.spriteList[num], p_gameManager.poolManager.shape[num] );

				// Position is set in world space before parenting, and changing the parent keeps
				// that world pose.
				shape.transform.position = direction;
				shape.transform.rotation = rotation;
				shape.transform.parent = questionShape[j].transform;
				shape.SetActive( true );
			}
		}

		for ( int i = 0; i < p_numberofAnswer; i++ )
		{
			// One random piece per group is turned 15 to 40 degrees and moved to within plus or
			// minus 1 unit on x and y; this is the group's single change.
			int rand = Random.Range( 0, questionShape[i].transform.childCount );
			questionShape[i].transform.GetChild( rand ).rotation = Quaternion.AngleAxis( Random.Range( 15.0f, 40.0f ), Vector3.forward );
			questionShape[i].transform.GetChild( rand ).position = new Vector3( Random.Range( -1.0f, 1.0f ), Random.Range( -1.0f, 1.0f ), 0.0f );
		}

		for ( int i = 0; i < p_numberofAnswer; i++ )
		{
			// The answer group is left out: it stays active and unparented, so it is the one shown
			// during the countdown.
			if ( i != answer )
			{
				questionShape[i].transform.parent = p_gameManager.answerHolder[i].transform;
				questionShape[i].SetActive( false );
			}
		}
	}

	//----------------------------------------
	// Show question.
	public void ShowQuestion ()
	{
		// Only now does the answer group join its own holder, like the others.
		questionShape[answer].transform.parent = p_gameManager.answerHolder[answer].transform;

		for ( int i = 0; i < questionShape.Count; i++ )
		{
			questionShape[i].transform.localScale = Vector3.one;
			// Every group is reset to unit scale and to z -0.5 within its holder.
			questionShape[i].transform.localPosition = new Vector3( 0.0f, 0.0f, -0.5f );
			questionShape[i].SetActive( true );
		}

		p_gameManager.answerHolder[0].transform.parent.gameObject.SetActive( true );
	}

	//----------------------------------------
	// Return to object back to the pool.
	public void ReturnChildToPool ()
	{
		for ( int i = 0; i < p_numberofAnswer; i++ )
		{
			// The count is read first because each pass reparents GetChild(0) away, so the next
			// piece becomes child 0.
			int count = questionShape[i].transform.childCount;

			for ( int j = 0; j < count; j++ )
			{
				questionShape[i].transform.GetChild( 0 ).gameObject.SetActive( false );
				questionShape[i].transform.GetChild( 0 ).position = Vector3.zero;
				questionShape[i].transform.GetChild( 0 ).rotation = Quaternion.identity;
				// The piece's local scale becomes the inverse of its holder's; e.g. a holder scale
				// of 2 gives 0.5.
				Vector3 scale = new Vector3( 1.0f / p_gameManager.answerHolder[i].transform.localScale.x,
					1.0f / p_gameManager.answerHolder[i].transform.localScale.y, 1.0f / p_gameManager.answerHolder[i].transform.localScale.z );
				questionShape[i].transform.GetChild( 0 ).localScale = scale;

				// Diamond.
				if ( questionShape[i].transform.GetChild( 0 ).name.Equals( "diamond(Clone)" ) )
				{
					// Clone names map to holderList slots in the order used by
					// PoolManagerTwo.Init: diamond 0 through teardrop 5.
					questionShape[i].transform.GetChild( 0 ).parent = p_gameManager.poolManager.holderList[0].transform;
				} // Eclipse.
				else if ( questionShape[i].transform.GetChild( 0 ).name.Equals( "eclipse(Clone)" ) )
				{
					questionShape[i].transform.GetChild( 0 ).parent = p_gameManager.poolManager.holderList[1].transform;
				} // Flower.
				else if ( questionShape[i].transform.GetChild( 0 ).name.Equals( "flower(Clone)" ) )
				{
					questionShape[i].transform.GetChild( 0 ).parent = p_gameManager.poolManager.holderList[2].transform;
				} // Heart.
				else if ( questionShape[i].transform.GetChild( 0 ).name.Equals( "heart(Clone)" ) )
				{
					questionShape[i].transform.GetChild( 0 ).parent = p_gameManager.poolManager.holderList[3].transform;
				} // Star.
				else if ( questionShape[i].transform.GetChild( 0 ).name.Equals( "star(Clone)" ) )
				{
					questionShape[i].transform.GetChild( 0 ).parent = p_gameManager.poolManager.holderList[4].transform;
				} // Teardrop.
				else if ( questionShape[i].transform.GetChild( 0 ).name.Equals( "teardrop(Clone)" ) )
				{
					questionShape[i].transform.GetChild( 0 ).parent = p_gameManager.poolManager.holderList[5].transform;
				}
			}

			// The group is detached and reset so the next GenerateNew starts from the origin.
			questionShape[i].transform.parent = null;
			questionShape[i].transform.position = Vector3.zero;
			questionShape[i].transform.rotation = Quaternion.identity;
			questionShape[i].transform.localScale = Vector3.one;
			p_gameManager.answerHolder[0].transform.parent.gameObject.SetActive( false );
		}
	}

	//----------------------------------------
	// Number of shape, raised by the score.
	public void SetNumberofShape ( int score )
	{
		// Integer division: a score of 250 adds 2 pieces, and the result is added to the current
		// count rather than replacing it.
		int num = score / 100;
		p_numberofShape += num;
	}
}
