/*
 * Holds an event's named parameters in a dictionary. Callers can build it fluently because Add
 * returns the same instance for chaining.
 */
using System.Collections.Generic;
using System.Text;

namespace LanroTra.OrderLinker.Analytics
{
    public class EventParams
    {
        private Dictionary<string, object> _parameters;

        public Dictionary<string, object> Parameters
        {
            get => _parameters;
        }

        /// <summary>
        /// The dictionary is allocated here, and Add, Remove, ContainsAny and ToString all use it.
        /// </summary>
        public static EventParams Create()
        {
            var result = new EventParams();

            result._parameters = new Dictionary<string, object>();

            return result;
        }

        /// <summary>
        /// Dictionary.Add throws if parameterName is already present, so each key can be added only
        /// once. To replace a value, call Remove first.
        /// </summary>
        public EventParams Add(string parameterName, object parameterValue)
        {
            _parameters.Add(parameterName, parameterValue);

            return this;
        }

        public void Remove(string parameterName)
        {
            _parameters.Remove(parameterName);
        }

        public bool ContainsAny()
        {
            return _parameters.Count > 0;
        }

        public override string ToString()
        {
            var parameterBuilder = new StringBuilder();

            foreach (var parameter in _parameters)
            {
                parameterBuilder.AppendLine($"{parameter.Key}: {parameter.Value} \n");
            }

            return $"EventParams: {{ {parameterBuilder}}}";
        }
    }
}
