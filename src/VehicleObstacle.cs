/*
 * Obstacle moved along a spline every frame. Setup supplies the spline, the speed and the start
 * position, and each frame the position advances by speed times frame time.
 */
using UnityEngine;

public class VehicleObstacle : CollisionObstacle
{
    private Spline spline;
    private float speed;
    private float position;

    public void Setup(Spline spline, float speed, float position)
    {
        this.spline = spline;
        this.speed = speed;
        this.position = position;
    }

    void Update()
    {
        position += speed * Time.deltaTime;
        cachedTransform.localPosition = spline.GetPosition(position);
    }
}
