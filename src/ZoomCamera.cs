/*
 * Zooms the main orthographic camera with the scroll wheel, 0.3 units per frame, keeping its size
 * between 16 and about 18.38.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class ZoomCamera : MonoBehaviour
{


  private void Update()
  {
    //verificacao de limites da camara
    if (Input.GetAxis("Mouse ScrollWheel") < 0f && Camera.main.orthographicSize <= 18.38009f)// afastar
    {
      // Min caps the step, so 18.2 plus 0.3 stops at 18.38009.
      Camera.main.orthographicSize = Mathf.Min(Camera.main.orthographicSize + 0.3f, 18.38009f);
    }
    if (Input.GetAxis("Mouse ScrollWheel") > 0f && Camera.main.orthographicSize >=16)// aproximar
    {
      Camera.main.orthographicSize = Mathf.Max(Camera.main.orthographicSize - 0.3f, 16f);
    }
  }
}
