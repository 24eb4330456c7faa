/*
 * Drives a turret with up to three rocket launchers: Start gives each assigned rocket controller
 * the turret's damage, fire triggers each one, and turnTurret spins the object.
 */
using UnityEngine;

public class TurretController : MonoBehaviour
{
    public RocketController rocketController_01, rocketController_02, rocketController_03;
    public float turretDamage = 10f;

    /// <summary>
    /// Runs once, so a later change to turretDamage is not passed on. Unassigned slots are skipped.
    /// </summary>
    private void Start()
    {
        if (rocketController_01 != null)
            rocketController_01.damage = turretDamage;
        if (rocketController_02 != null)
            rocketController_02.damage = turretDamage;
        if (rocketController_03 != null)
            rocketController_03.damage = turretDamage;
    }

    public void fire()
    {
        if (rocketController_01 != null) rocketController_01.fire();
        if (rocketController_02 != null) rocketController_02.fire();
        if (rocketController_03 != null) rocketController_03.fire();
    }

    public void turnTurret(float turretTorque)
    {
        // Rotates by turretTorque degrees about the local Y axis on each call. The value is an
        // angle, not a physical torque.
        gameObject.transform.Rotate(new Vector3(0, turretTorque, 0));
    }
}
