/*
 * Follows a target with an orthographic camera and keeps the view inside the rectangle given by
 * center and size. Start derives the half-width of the view from the half-height and the screen
 * aspect. LateUpdate snaps the camera to the target at z = -10, then clamps x and y so the view's
 * edges stay within the rectangle.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    public Transform target;
    public float CameraSeed = 5f; // 따라가는 속도를 지정
    public Vector2 center, size; // 범위 조절을 위한 변수
    float height, width;

    void Start()
    {
        height = Camera.main.orthographicSize;
        width = height * Screen.width / Screen.height; // 화면의 비율에 따라 가로 길이 계산
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(center, size);
    }

    void LateUpdate()
    {
        transform.position = new Vector3(target.position.x, target.position.y, -10);

        // Example: a size.x of 40 and a half-width of 8.9 give lx = 11.1, so the camera's x stays
        // within center.x ± 11.1.
        float lx = size.x * 0.5f - width;
        float clampX = Mathf.Clamp(transform.position.x, -lx + center.x, lx + center.x); // 좌 우 벽 제한

        float ly = size.y * 0.5f - height;
        float clampY = Mathf.Clamp(transform.position.y, -ly + center.y, ly + center.y); // 상 하 제한

        transform.position = new Vector3(clampX, clampY, -10f);
    }

}
