// Stand-in for Easy Performant Outline (namespace EPOOutline): the outline component, drawn by no renderer here.
using UnityEngine;

namespace EPOOutline
{
    public class Outlinable : MonoBehaviour { }
}
