using UnityEngine;

//----------------------------------------
// Game map position for shadow match.
//
public class GameMapPositionTwo
{
    //----------------------------------------
    // Start.
    void Start()
    {
    }

    //----------------------------------------
    // Update.
    void Update()
    {
    }

}
