/*
 * Defines an attribute, usable only on classes, that carries a description string which can be set
 * later.
 */
using System;

namespace BraviNo.Plugin.Callback
{
    [AttributeUsage(AttributeTargets.Class)]
    public class DuplexCallBackAttribute : Attribute
    {
        public DuplexCallBackAttribute()
        {
            // Starts as empty rather than null when no description is given.
            Description = "";
        }

        /// <param name="description">The command (plugin) description</param>
        public DuplexCallBackAttribute(string description)
        {
            Description = description;
        }

        public string Description { get; set; }
    }
}
