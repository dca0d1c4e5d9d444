/*
 * Attributes that tag classes with a statistics event type or a request name, plus static helpers
 * that read those tags back from a Type by reflection. GetEventId looks only at the given type
 * itself and throws when the tag cannot be read. GetRequestName walks up the inheritance chain and
 * returns null when no class in it is tagged.
 */
using System;
using System.Reflection;

namespace Rambo.Statistic
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class StatisticsEventTypeAttribute : Attribute
    {
        private StatisticsEventType _eventType;

        public StatisticsEventTypeAttribute(StatisticsEventType eventType)
        {
            _eventType = eventType;
        }

        public StatisticsEventType EventType
        {
            get { return _eventType; }
            set { _eventType = value; }
        }

        /// <summary>
        /// Passing false to GetCustomAttributes means a tag on a base class is not seen, so every
        /// class passed here must carry its own attribute.
        /// </summary>
        public static StatisticsEventType GetEventId(Type value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("Value should not be null");
            }

            var atts = value.GetCustomAttributes(typeof(StatisticsEventTypeAttribute), false);

            if (atts.Length == 0)
            {
                throw new ArgumentOutOfRangeException("Attributes length should be more than 0");
            }

            StatisticsEventTypeAttribute att = atts[0] as StatisticsEventTypeAttribute;

            if (att == null)
            {
                throw new NullReferenceException("Wrong attribute or attribute type: " + atts[0]);
            }

            return att.EventType;
        }
    }
    
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class StatisticsRequestClassAttribute : Attribute
    {
        private string _requestName;

        public StatisticsRequestClassAttribute(string requestName)
        {
            _requestName = requestName;
        }

        public string Name
        {
            get { return _requestName; }
            set { _requestName = value; }
        }

        /// <summary>
        /// Each call inspects one type and, if it is untagged, recurses on BaseType until a tag is
        /// found or the chain ends. For example, class B : A with only A tagged "x" yields "x".
        /// </summary>
        public static string GetRequestName(Type value)
        {
            if (value == null)
            {
                return null;
            }

            var atts = value.GetCustomAttributes(typeof(StatisticsRequestClassAttribute), false);

            var baseType = value.BaseType;

            if (atts.Length == 0)
            {
                return baseType != null ? GetRequestName(baseType) : null;
            }

            StatisticsRequestClassAttribute att = atts[0] as StatisticsRequestClassAttribute;

            if (att == null)
            {
                return baseType != null ? GetRequestName(baseType) : null;
            }

            return att.Name;
        }
    }
}
