/*
 * Copies a model's public, settable, non-indexed properties of primitive or string type to and
 * from an ISettingsStorage under the property names; other properties are left out in both
 * directions.
 */
using System.Linq;
using System.Reflection;

namespace Lanvolia.WcfClient.Plugins.Eplan2.LocalConfig
{
    /// <summary>Keeps a window's model in the local settings: its public read-write properties, by name.</summary>
    public static class InConfigLoaderSaver
    {
        public static void Load(object model, ISettingsStorage settings)
        {
            foreach (var property in GetProperties(model))
            {
                // Only stored names are read, so a property never saved keeps its value.
                if (settings.Exists(property.Name))
                {
                    var value = property.GetValue(model);
                    // Picks the two-parameter Get overload whose second parameter is not by-ref,
                    // made generic over the property type; the property's current value goes in as
                    // that second argument.
                    var getMethod = typeof(ISettingsStorage).GetMethods().Single(x => x.Name == nameof(ISettingsStorage.Get) && x.GetParameters().Length == 2 && !x.GetParameters()[1].ParameterType.IsByRef)
                        .MakeGenericMethod(property.PropertyType);
                    property.SetValue(model, getMethod.Invoke(settings, new[] { property.Name, value }));
                }
            }
        }

        public static void Save(object model, ISettingsStorage settings)
        {
            foreach (var property in GetProperties(model))
            {
                settings.Insert(property.Name, property.GetValue(model));
            }
        }

        private static PropertyInfo[] GetProperties(object model)
        {
            // A null model gives no properties, so Load and Save then do nothing.
            return model?.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                       .Where(x => x.CanRead && x.GetSetMethod() != null && x.GetIndexParameters().Length == 0 && (x.PropertyType.IsPrimitive || x.PropertyType == typeof(string)))
                       .ToArray() ?? new PropertyInfo[0];
        }
    }
}
