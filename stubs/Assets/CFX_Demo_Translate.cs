// Stand-in for the Cartoon FX asset script CFX_Demo_Translate (moves its object while enabled); the game only
// turns it off, so it holds no members of its own.
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour
{
}
