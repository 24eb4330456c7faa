// Stand-in for the SmoothFollow camera script: only switched on and off here.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
}
