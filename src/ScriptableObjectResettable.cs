using UnityEngine;

namespace FuzzyEngine
{
    /// <summary>
    /// The base of the framework's assets.
    /// </summary>
    public abstract class ScriptableObjectResettable : ScriptableObject
    {
    }
}
