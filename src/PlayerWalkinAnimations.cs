/*
 * On Start, places the current batsman and runner from Match.mmd at startupPoint, then each frame
 * moves the striker along its forward axis at 3 units per second until its x is within 1 unit of
 * strikerEnd's x, which clears moveplayers and stops movement.
 */
using UnityEngine;

public class PlayerWalkinAnimations : MonoBehaviour
{
    public static PlayerWalkinAnimations instance;

    public GameObject striker;
    public GameObject runner;
    public Animation walk1;
    public Animation walk2;
    public Animation walk3;
    public Animation walk4;
    public Animation walk5;
    public GameObject strikerEnd;
    public GameObject runnerEnd;
    public GameObject startupPoint;
    public bool moveplayers;
    public bool assignPals;

    public Vector3 moveStriker;
    public Vector3 moveRunner;
    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        assignPals = true;
        moveplayers = true;
        // createPlayers needs Match.mmd's current innings already set up, since it reads the
        // batting team's batsman and runner directly.
        createPlayers();
    }

    public void createPlayers()
    {
        striker = Match.mmd.currentInnings.battingTeam.currentBatsman.gameObject;
        runner = Match.mmd.currentInnings.battingTeam.runner.gameObject;

        striker.transform.position = startupPoint.transform.position;

        runner.transform.position = startupPoint.transform.position;

    }
    // Update is called once per frame
    void Update()
    {
        if (moveplayers)
        {
            if(Mathf.Abs(striker.transform.position.x - strikerEnd.transform.position.x)>1)
            {
                // This script moves only the striker; at 60 fps deltaTime is about 0.0167, so each
                // frame advances about 0.05 units.
                striker.transform.Translate(striker.transform.forward * Time.deltaTime*3f, Space.World);
                
            }
            else
            {
                reachedDestination();
            }
        }
    }


    public void reachedDestination()
    {
        moveplayers = false;
    }
}
