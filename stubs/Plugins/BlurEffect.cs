// Stands in for the BlurEffect image effect: a behaviour whose enabled flag is kept; nothing is
// drawn, so nothing is blurred.
using UnityEngine;

public class BlurEffect : MonoBehaviour
{
}
