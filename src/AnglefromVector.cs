/*
 * Each frame turns this object's world position into an angle in degrees around the y axis,
 * measured from +z toward +x, and draws a debug line to it from the origin.
 */
using UnityEngine;

public class AnglefromVector : MonoBehaviour
{

    public float angle;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        angle = angleFromVector(transform.position);
        Debug.DrawLine(new Vector3(0,-0,0),this.transform.position);
    }




    public  float angleFromVector(Vector3 pos){



        // Nudging z off zero keeps the division inside Atan finite.
        if(pos.z==0){

            pos.z= 0.00001f;

        }


        angle  = Mathf.Rad2Deg * Mathf.Atan(pos.x/pos.z);


        // Atan only spans -90 to 90, so quadrant offsets map the result onto 0 to 360; for example
        // (1, 0, -1) gives -45 + 180 = 135.
        if(pos.x>0){

            if(pos.z>0){

                angle += 0;
            }
            else{

                angle += 180;
            }


        }else{

            if(pos.z>0){

                angle += 360;
            }
            else{

                angle += 180;
            }

        }



        return angle;

    }





}
