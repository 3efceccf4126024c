using UnityEngine;

public class Presentation : MonoBehaviour
{
    private bool rotated;    // benar jika objek diputar
    private bool move;
    private bool left = true;          // lokasi objek saat ini
    public float speed = 0.35f;
    public int maxX = 16;

    void Start()
    {
    }


    // Update is called once per frame
    void Update()
    {
        if (transform.position.x < maxX && left)
        {
            // Translate uses local axes, so after the 180° turn the same local-left step reverses
            // its world direction.
            transform.Translate(Vector3.left * (Time.deltaTime * speed));
        }
        else
        {
            if (!rotated)
            {
                // Clearing left makes this branch permanent, and the outward move never resumes
                // even if x drops below maxX again.
                left = false;

                transform.Rotate(
                    0f, //sumbu x
                    180f, // sumbu y
                    0f // sumbu z
                    );
                rotated = true;
            }
            else
            {
                if (transform.position.x > 0)
                {
                    transform.Translate(Vector3.left * (Time.deltaTime * speed));
                }
                else
                {
                    // The move flag stops the final 90° turn from repeating every frame, leaving
                    // the object still.
                    if (!move)
                    {
                        transform.Rotate(
                        0f, //sumbu x
                        -90f, // sumbu y
                        0f // sumbu z
                        );

                        move = true;
                    }


                }
            }



        }
    }




}
