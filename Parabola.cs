using UnityEngine;

/// <summary>
/// Preview arc of a throw. The transform faces the throw direction with up kept vertical, so a
/// throw along (forward + up) leaves at 45 degrees. The line follows that start speed under the
/// doubled gravity a grenade falls with.
/// </summary>
public class Parabola : MonoBehaviour
{
    [SerializeField]
    private LineRenderer lineRenderer;
    [SerializeField]
    private int pointCount = 30;
    [SerializeField]
    private float timeStep = 0.05f;

    public void SetMoveDirection(Vector3 position, Vector3 direction, float speed)
    {
        transform.position = position;
        if (direction != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(direction, Vector3.up);
        }

        Vector3 velocity = (transform.forward + transform.up).normalized * speed;
        Vector3 gravity = Physics.gravity * 2f;
        for (int i = 0; i < pointCount; i++)
        {
            float t = i * timeStep;
            lineRenderer.SetPosition(i, position + velocity * t + gravity * (0.5f * t * t));
        }
    }
}
