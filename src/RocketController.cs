/*
 * Each fire call adds one to Constants.Bullet_Fired; damage is a plain setting.
 */
using UnityEngine;

public class RocketController : MonoBehaviour
{
    public float damage;

    public void fire()
    {
        Constants.Bullet_Fired++;
    }
}
