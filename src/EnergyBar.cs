/*
 * Shows energy as a row of bar objects, listening for EnergyManager.onEnergyUpdate while enabled;
 * a value of 3.7 lights the first three bars.
 */
using UnityEngine;

public class EnergyBar : MonoBehaviour
{
    public GameObject[] bars;

    void OnEnable() { EnergyManager.onEnergyUpdate += updateBar; }
    void OnDisable() { EnergyManager.onEnergyUpdate -= updateBar; }

    public void updateBar(float value)
    {
        for (int i = 0; i < bars.Length; i++)
            bars[i].SetActive(i < (int)value);
    }
}
