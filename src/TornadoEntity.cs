/*
 * Enemy that drifts sideways with a randomly wandering speed, spins about its vertical axis and
 * damages the player on contact. Init places it and picks a starting drift and a spin rate and
 * direction. Update nudges the drift by a random acceleration each frame, clamps it to
 * horizontalMaxSpeed, and moves and rotates it by frame time.
 */
using UnityEngine;

public class TornadoEntity : EnemyEntity
{
    [SerializeField] private CrashTriggerSet crashTriggers;

    [SerializeField] private float horizontalMaxSpeed = 50f;
    [SerializeField] private float horizontalMaxAcceleration = 50f;
    [SerializeField] private float minRotationSpeed = 15f;
    [SerializeField] private float maxRotationSpeed = 60f;
    [SerializeField] private int attackDamage = 10;

    private float horizontalSpeed;
    private float rotation;

    public void Init(Vector3 position)
    {
        cachedTransform.localPosition = position;

        horizontalSpeed = Random.Range(-1f, 1f) * horizontalMaxSpeed;
        // The sign is picked evenly and the size lies between minRotationSpeed and
        // maxRotationSpeed; with the defaults, 15 to 60 degrees per second either way.
        rotation =
            (Random.value <= 0.5 ? 1f : -1f) * Random.Range(minRotationSpeed, maxRotationSpeed);
    }

    private void Update()
    {
        horizontalSpeed =
            Mathf.Clamp(
                horizontalSpeed + (Random.Range(-1f, 1f) * horizontalMaxAcceleration * Time.deltaTime), -horizontalMaxSpeed,
                horizontalMaxSpeed);

        Vector3 pos = cachedTransform.localPosition;
        pos.x += (horizontalSpeed * Time.deltaTime);
        cachedTransform.localPosition = pos;

        cachedTransform.Rotate(0f, rotation * Time.deltaTime, 0f);
    }

    protected override void OnHit(Collision collision)
    {
        // Damage's result is ignored; "Tornado" is the source passed on to the run manager and
        // game over.
        PlayerEntity.Damage(attackDamage, collision, crashTriggers, "Tornado");
    }
}
