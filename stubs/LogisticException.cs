// Replaces the missing framework class Dot.StreamObject.LogisticException.
using System;

namespace Dot.StreamObject
{
    /// <summary>A business error: the field (Name), the message code (Logistic) and its reference (Refx).</summary>
    public class LogisticException : Exception
    {
        public string Name { get; set; }
        public string Logistic { get; set; }
        public string Refx { get; set; }

        public LogisticException(string name, string logistic, string refx)
            : base(name + " " + logistic + " " + refx)
        {
            Name = name;
            Logistic = logistic;
            Refx = refx;
        }
    }
}
