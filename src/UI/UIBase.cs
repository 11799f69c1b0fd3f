/*
 * Holds an abstract base for UI behaviours and a serializable cloak set.
 */
using System;
using UnityEngine;

namespace CyreLor
{
    public abstract class UIBase : MonoBehaviour { }

    [Serializable]
    public class CloakSet : ICloakSet { }
}
