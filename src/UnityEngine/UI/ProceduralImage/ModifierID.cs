/*
 * A class attribute that carries a display name, such as "Round" or "Free", for a modifier class.
 */
using System;
using UnityEngine;

namespace UnityEngine.UI.ProceduralImage
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ModifierID : System.Attribute
    {
        private string name;

        public ModifierID(string name)
        {
            this.name = name;
        }

        public string Name { get { return name; } }

    }
}
