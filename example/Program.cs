// Plays the Unity engine's part for FuzzyEngine.Audio, one command a line (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using FuzzyEngine.Audio;
using FuzzyEngine.Validation;
using UnityEngine;

namespace FuzzyEngine.Example
{
    public static class Program
    {
        /// <summary>
        /// Objects from "new" commands, by name. Later commands and object or array values of "set"
        /// look them up here, so an unknown name throws, and a reused name replaces its entry.
        /// </summary>
        private static readonly Dictionary<string, object> s_Objects = new Dictionary<string, object>();

        public static void Main()
        {
            string lLine;
            // Removing empty entries allows several spaces between words, and a blank line gives
            // no words, which Run ignores.
            while ((lLine = Console.ReadLine()) != null)
            {
                try
                {
                    Run(lLine.Split(' ', StringSplitOptions.RemoveEmptyEntries));
                }
                catch (Exception lException)
                {
                    // A missing word, unknown name or failed parse ends only that command, and
                    // whatever it changed before throwing stays.
                    Console.WriteLine("cannot carry out '" + lLine + "': " + lException.Message);
                }
            }
        }

        private static void Run(string[] lWords)
        {
            if (lWords.Length == 0) return;
            switch (lWords[0])
            {
                case "new":
                    // Type.GetType gives null when the FuzzyEngine.Audio lookup fails, so the
                    // UnityEngine lookup runs, where throwOnError makes an unknown name throw.
                    Type lType = Type.GetType("FuzzyEngine.Audio." + lWords[1] + ", FuzzyEngine") ?? Type.GetType("UnityEngine." + lWords[1] + ", UnityEngine", true);
                    UnityEngine.Object lObject = (UnityEngine.Object)Activator.CreateInstance(lType);
                    // Show prints this name, and validation messages begin with it.
                    lObject.name = lWords[2];
                    s_Objects[lWords[2]] = lObject;
                    break;
                case "set":
                    // Member may return a FieldInfo, PropertyInfo or MethodInfo, so SetValue and
                    // the type property are bound at run time.
                    dynamic lField = Member(s_Objects[lWords[1]], lWords[2]);
                    lField.SetValue(s_Objects[lWords[1]], Parse(lField is FieldInfo ? lField.FieldType : lField.PropertyType, lWords.Skip(3).ToArray()));
                    break;
                case "call":
                    // Reflection does not convert a boxed float, so only methods without
                    // parameters or with float ones can be called.
                    object[] lArguments = lWords.Skip(3).Select(lWord => (object)Number(lWord)).ToArray();
                    Member(s_Objects[lWords[1]], lWords[2]).Invoke(s_Objects[lWords[1]], lArguments);
                    break;
                case "get":
                    Console.WriteLine(Show(Member(s_Objects[lWords[1]], lWords[2]).GetValue(s_Objects[lWords[1]])));
                    break;
                case "wait":
                    Time.time += Number(lWords[1]);
                    break;
                case "validate":
                    ValidationResultBuilder lResultBuilder = new ValidationResultBuilder();
                    lResultBuilder.Validate(s_Objects[lWords[1]]);
                    Console.WriteLine(lResultBuilder.hasErrors ? string.Join("\n", lResultBuilder.messages) : "no messages");
                    break;
                default:
                    throw new ArgumentException("unknown command");
            }
        }

        // A field, property or method of lObject's class or a base class, private ones included.
        private static dynamic Member(object lObject, string lName)
        {
            // Walking the chain with DeclaredOnly finds private members of base classes, which one
            // GetMember call skips, and the most derived declaration wins.
            for (Type lType = lObject.GetType(); lType != null; lType = lType.BaseType)
            {
                MemberInfo lMember = lType.GetMember(lName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault();
                if (lMember != null) return lMember;
            }
            throw new ArgumentException("unknown member " + lName);
        }

        private static float Number(string lWord)
        {
            // Invariant culture reads "0.5" with a dot on any system locale.
            return float.Parse(lWord, CultureInfo.InvariantCulture);
        }

        private static object Parse(Type lType, string[] lWords)
        {
            // For example, "set b m_Volume 0.5" gives 0.5f, and later words are ignored.
            if (lType.IsPrimitive) return Convert.ChangeType(lWords[0], lType, CultureInfo.InvariantCulture);
            if (!lType.IsArray) return s_Objects[lWords[0]];
            // For example, "set r m_Clips a b" gives the objects named a and b. No words give an
            // empty array.
            Array lArray = Array.CreateInstance(lType.GetElementType(), lWords.Length);
            for (int i = 0; i < lWords.Length; i++) lArray.SetValue(s_Objects[lWords[i]], i);
            return lArray;
        }

        private static string Show(object lValue)
        {
            // For example, "hit volume 0.5 pitch 1.2". A null audio clip prints as empty text,
            // since Convert.ToString gives that for null.
            if (lValue is Clip lClip) return Show(lClip.audioClip) + " volume " + Show(lClip.volume) + " pitch " + Show(lClip.pitch);
            return (lValue as UnityEngine.Object)?.name ?? Convert.ToString(lValue, CultureInfo.InvariantCulture);
        }
    }
}
