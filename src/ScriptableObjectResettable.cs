/*
 * An abstract engine asset class that adds nothing to ScriptableObject.
 */
using UnityEngine;

namespace FuzzyEngine
{
    public abstract class ScriptableObjectResettable : ScriptableObject
    {
    }
}
