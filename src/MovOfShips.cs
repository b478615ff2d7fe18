using UnityEngine;

public class MovOfShips : MonoBehaviour
{

    public float speed;

    // Update is called once per frame
    void Update()
    {
        // Moves left at speed units per second no matter the frame rate.
        transform.position += Vector3.left * speed * Time.deltaTime;
    }

   
}
