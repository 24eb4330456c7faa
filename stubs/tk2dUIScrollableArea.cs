// Stand-in for 2D Toolkit's scrollable UI area: only its scroll value and content length.
using UnityEngine;

public class tk2dUIScrollableArea : MonoBehaviour
{
	public float Value;
	public float ContentLength;
}
