using UnityEngine;

public class ZoomMobileCamera : MonoBehaviour
{
  //variavel de velocidade e os limites
  public float orthoZoomSpeed = 0.3f;
  public float maxZoom = 18.38009f;
  public float minZoom = 16f;

  void Update()
  {
    if (Input.touchCount == 2)
    {
      //pega os touches
      Touch touchZero = Input.GetTouch(0);
      Touch touchOne = Input.GetTouch(1);

      //posicao anterior
      Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
      Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

      //diferença
      float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
      float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

      // A positive value means the fingers moved closer together, which zooms out. For example, a
      // previous distance of 200 and a current one of 150 give 50 × 0.3 = +15 to the size.
      float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

      //zoom para a camara
      Camera.main.orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;
      //min
      Camera.main.orthographicSize = Mathf.Max(Camera.main.orthographicSize, 3.0f);

      // The size already holds the pinch added above; compare it with the limits.
      float cameraZoomValue = GetComponent<Camera>().orthographicSize;
      //se for maior que a variavel maxima , ficara no valor maximo e vice versa
      if (cameraZoomValue >= maxZoom)
      {
        // Both ends are inclusive, so landing exactly on maxZoom or minZoom snaps to that value.
        GetComponent<Camera>().orthographicSize = maxZoom;
      }
      else if (cameraZoomValue <= minZoom)
      {
        GetComponent<Camera>().orthographicSize = minZoom;
      }
    }
  }
}
