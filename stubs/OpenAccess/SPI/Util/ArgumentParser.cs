// Stand-in: the command-line parser of the SPI (see README).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace Telerik.OpenAccess.SPI.Util
{
    /// <summary>
    /// Marks a property (public or internal) as a command-line option named after the property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ArgumentAttribute : Attribute
    {
        public ArgumentAttribute(string description, string valueName)
        {
            Description = description;
            ValueName = valueName;
        }

        /// <summary>
        /// A hidden option is parsed but not listed in the usage text.
        /// </summary>
        public ArgumentAttribute(string description, bool hidden)
        {
            Description = description;
            Hidden = hidden;
        }

        public string Description { get; private set; }
        public string ValueName { get; private set; }
        public bool Hidden { get; private set; }
    }

    /// <summary>
    /// Parses <c>-name</c> and <c>-name:value</c>; names match the [Argument] properties of the
    /// registered holders without regard to case.
    /// </summary>
    public class ArgumentParser
    {
        private const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly List<KeyValuePair<string, Type>> sections = new List<KeyValuePair<string, Type>>();

        public void AddArguments(string title, Type holder)
        {
            sections.Add(new KeyValuePair<string, Type>(title, holder));
        }

        public void Parse(string[] args, object[] holders)
        {
            foreach (string arg in args)
            {
                if (arg.Length < 2 || (arg[0] != '-' && arg[0] != '/'))
                    throw new ArgumentException("Unexpected argument '" + arg + "'");
                int colon = arg.IndexOf(':');
                string name = colon < 0 ? arg.Substring(1) : arg.Substring(1, colon - 1);
                string value = colon < 0 ? null : arg.Substring(colon + 1);
                object holder = null;
                PropertyInfo property = null;
                foreach (object h in holders)
                {
                    property = Find(h.GetType(), name);
                    if (property != null) { holder = h; break; }
                }
                if (property == null)
                    throw new ArgumentException("Unknown option '-" + name + "'");
                Set(holder, property, name, value);
            }
        }

        private static PropertyInfo Find(Type type, string name)
        {
            foreach (PropertyInfo p in Arguments(type))
                if (string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase))
                    return p;
            return null;
        }

        private static IEnumerable<PropertyInfo> Arguments(Type type)
        {
            foreach (PropertyInfo p in type.GetProperties(Flags))
                if (p.IsDefined(typeof(ArgumentAttribute), true))
                    yield return p;
        }

        private static void Set(object holder, PropertyInfo property, string name, string value)
        {
            Type type = property.PropertyType;
            if (type == typeof(bool))
            {
                bool flag = true;
                if (value != null && !bool.TryParse(value, out flag))
                    throw new ArgumentException("Option '-" + name + "' takes true or false");
                property.SetValue(holder, flag, null);
                return;
            }
            if (string.IsNullOrEmpty(value))
                throw new ArgumentException("Option '-" + name + "' needs a value: '-" + name + ":<value>'");
            if (typeof(IList).IsAssignableFrom(type))
                ((IList)property.GetValue(holder, null)).Add(value);
            else if (type == typeof(string))
                property.SetValue(holder, value, null);
            else
            {
                try
                {
                    property.SetValue(holder, Convert.ChangeType(value, type, CultureInfo.InvariantCulture), null);
                }
                catch (FormatException)
                {
                    throw new ArgumentException("Option '-" + name + "' has a wrong value '" + value + "'");
                }
            }
        }

        public string GetUsageText()
        {
            var sb = new StringBuilder();
            foreach (KeyValuePair<string, Type> section in sections)
            {
                sb.Append(section.Key).Append("\n");
                foreach (PropertyInfo p in Arguments(section.Value))
                {
                    var attr = (ArgumentAttribute)p.GetCustomAttributes(typeof(ArgumentAttribute), true)[0];
                    if (attr.Hidden) continue;
                    string option = "-" + OptionName(p) + (string.IsNullOrEmpty(attr.ValueName) ? "" : ":<" + attr.ValueName + ">");
                    sb.Append("  ").Append(option.PadRight(32)).Append(" ").Append(attr.Description).Append("\n");
                }
                sb.Append("\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Appends the options set on the holder in the syntax Parse reads: " -name" for a true
        /// flag, " -name:value" for a value (once per entry of a list).
        /// </summary>
        public static void UnparseProperties(object holder, StringBuilder sb)
        {
            foreach (PropertyInfo p in Arguments(holder.GetType()))
            {
                object value = p.GetValue(holder, null);
                if (value is bool)
                {
                    if ((bool)value) sb.Append(" -").Append(OptionName(p));
                }
                else if (value is IList)
                {
                    foreach (object entry in (IList)value)
                        sb.Append(" -").Append(OptionName(p)).Append(":").Append(entry);
                }
                else if (value != null)
                    sb.Append(" -").Append(OptionName(p)).Append(":").Append(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// The property name with its leading capitals lowered: SQLScriptFile gives sqlScriptFile.
        /// </summary>
        private static string OptionName(PropertyInfo p)
        {
            string name = p.Name;
            int upper = 0;
            while (upper < name.Length && char.IsUpper(name[upper])) upper++;
            int lower = upper > 1 && upper < name.Length ? upper - 1 : Math.Max(upper, 1);
            return name.Substring(0, lower).ToLowerInvariant() + name.Substring(lower);
        }
    }
}
