/*
 * Field rules are declared as attributes. ValidationResultBuilder.Validate reads every
 * ValidationAttribute on each instance field up the class chain and passes the field's value, and
 * itself, to Check. A non-null result becomes a message prefixed with the object's and field's
 * names. Simple rules give the base constructor a predicate and a fixed message. The others
 * override Check, and ValidateAttribute uses the builder to recurse, so nested messages join the
 * same list.
 */
using System;
using System.Linq;

namespace FuzzyEngine.Validation
{
    /// <summary>
    /// A rule on a field, applied by ValidationResultBuilder.Validate.
    /// </summary>
    public abstract class ValidationAttribute : Attribute
    {
        protected ValidationAttribute(Func<object, bool> lKeeps, string lError)
        {
            m_Keeps = lKeeps;
            m_Error = lError;
        }

        // How lValue, the field's value, breaks the rule, or null.
        public virtual string Check(object lValue, ValidationResultBuilder lResultBuilder)
        {
            // A null return means the rule holds.
            return m_Keeps(lValue) ? null : m_Error;
        }

        private readonly Func<object, bool> m_Keeps;
        private readonly string m_Error;
    }

    public class NotNullAttribute : ValidationAttribute
    {
        /// <summary>
        /// The null predicate and message are never used, because Check is overridden.
        /// </summary>
        public NotNullAttribute() : base(null, null)
        {
        }

        public bool Field { get; set; } = true;
        public bool Elements { get; set; }

        public override string Check(object lValue, ValidationResultBuilder lResultBuilder)
        {
            if (Field && IsNull(lValue)) return "is null";
            // A null array with Field off passes, since only an Array can fail the element check.
            if (Elements && lValue is Array lArray && lArray.Cast<object>().Any(IsNull)) return "holds a null element";
            return null;
        }

        // An engine object that converts to false counts as null.
        private static bool IsNull(object lValue)
        {
            return lValue == null || lValue is UnityEngine.Object lObject && !lObject;
        }
    }

    public class GteFloatAttribute : ValidationAttribute
    {
        /// <summary>
        /// The unboxing cast fits only float fields, and NaN fails every comparison, so a NaN value
        /// breaks each float rule.
        /// </summary>
        public GteFloatAttribute(float lMin) : base(lValue => (float)lValue >= lMin, "is below " + lMin)
        {
        }
    }

    public class LteFloatAttribute : ValidationAttribute
    {
        public LteFloatAttribute(float lMax) : base(lValue => (float)lValue <= lMax, "is above " + lMax)
        {
        }
    }

    public class GtFloatAttribute : ValidationAttribute
    {
        public GtFloatAttribute(float lMin) : base(lValue => (float)lValue > lMin, "is not above " + lMin)
        {
        }
    }

    public class MinSizeAttribute : ValidationAttribute
    {
        /// <summary>
        /// A null or non-array value also fails and gives this message.
        /// </summary>
        public MinSizeAttribute(int lSize) : base(lValue => lValue is Array lArray && lArray.Length >= lSize, "has fewer than " + lSize + " elements")
        {
        }
    }

    // The object the field holds, or each element of its array, is validated too.
    public class ValidateAttribute : ValidationAttribute
    {
        public ValidateAttribute() : base(null, null)
        {
        }

        public override string Check(object lValue, ValidationResultBuilder lResultBuilder)
        {
            // A single value is wrapped in an array, and null values or elements reach Validate,
            // which returns at once.
            foreach (object lElement in lValue as Array ?? new[] { lValue })
            {
                lResultBuilder.Validate(lElement);
            }
            return null;
        }
    }
}
