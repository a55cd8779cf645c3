/*
 * Empty MonoBehaviour that adds no fields or behaviour to its object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenshotMovie : MonoBehaviour
{
}
