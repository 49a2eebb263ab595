using System;

namespace FuzzyEngine.Validation
{
    /// <summary>
    /// The field holds no null; with Elements, neither does the array it holds.
    /// </summary>
    public class NotNullAttribute : Attribute
    {
        public bool Field { get; set; } = true;
        public bool Elements { get; set; }
    }

    /// <summary>
    /// The field is at least the given value.
    /// </summary>
    public class GteFloatAttribute : Attribute
    {
        public GteFloatAttribute(float lMin)
        {
            m_Min = lMin;
        }

        private readonly float m_Min;
    }

    /// <summary>
    /// The field is at most the given value.
    /// </summary>
    public class LteFloatAttribute : Attribute
    {
        public LteFloatAttribute(float lMax)
        {
            m_Max = lMax;
        }

        private readonly float m_Max;
    }

    /// <summary>
    /// The field is above the given value.
    /// </summary>
    public class GtFloatAttribute : Attribute
    {
        public GtFloatAttribute(float lMin)
        {
            m_Min = lMin;
        }

        private readonly float m_Min;
    }

    /// <summary>
    /// The array the field holds has at least the given number of elements.
    /// </summary>
    public class MinSizeAttribute : Attribute
    {
        public MinSizeAttribute(int lSize)
        {
            m_Size = lSize;
        }

        private readonly int m_Size;
    }

    /// <summary>
    /// The object the field holds, or each element of its array, is validated too.
    /// </summary>
    public class ValidateAttribute : Attribute
    {
    }
}
