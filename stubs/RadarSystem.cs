// Stand-in for the HUD radar renderer that the main camera carries: the game only enables it.
using UnityEngine;

public class RadarSystem : Behaviour
{
}
