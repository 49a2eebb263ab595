using System;
using System.Collections.Generic;
using System.Reflection;

namespace FuzzyEngine.Validation
{
    /// <summary>
    /// Gathers one message for each broken rule of the objects it validates.
    /// </summary>
    public class ValidationResultBuilder
    {
        // An IValidatable's own checks add theirs here too.
        public List<string> messages { get; } = new List<string>();

        public bool hasErrors
        {
            get { return messages.Count > 0; }
        }

        // Applies the rules on the fields of lObject's class and base classes, then its own Validate.
        public void Validate(object lObject)
        {
            if (lObject == null) return;
            string lName = (lObject as UnityEngine.Object)?.name ?? lObject.GetType().Name;
            for (Type lType = lObject.GetType(); lType != null; lType = lType.BaseType)
            {
                foreach (FieldInfo lField in lType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    foreach (ValidationAttribute lRule in lField.GetCustomAttributes<ValidationAttribute>())
                    {
                        string lError = lRule.Check(lField.GetValue(lObject), this);
                        if (lError != null) messages.Add(lName + "." + lField.Name + " " + lError);
                    }
                }
            }
            (lObject as IValidatable)?.Validate(this);
        }
    }
}
