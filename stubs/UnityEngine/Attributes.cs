// Stand-in for Unity's UnityEngine (the engine is not rebuilt): inspector attributes.
using System;

namespace UnityEngine
{
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped, unlike Unity's HeaderAttribute, which keeps it in its header
        /// field.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
