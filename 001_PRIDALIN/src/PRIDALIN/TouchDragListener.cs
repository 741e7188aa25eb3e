/*
 * An empty MonoBehaviour that adds no behavior to its GameObject.
 */
using UnityEngine;

namespace PRIDALIN
{
public class TouchDragListener:MonoBehaviour
{


}
}
