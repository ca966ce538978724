/*
 * Builds one editable row per object for a mass edit of one named property, then writes the edited
 * values back. MassEditData finds the property through TypeDescriptor, keeps its current value as
 * text in SourceValue and copies that text into TargetValue for editing. MassEditDataList turns a
 * list of objects into such rows. Its SetValuesFinally converts each allowed row's TargetValue
 * back to the property type and sets it on OriginalItem, so the rows must exist before it is
 * called.
 */
namespace Lanvolia.WcfClient.Common.Entities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;

    using Lanvolia.WcfClient.Common.Extensions;

    public class MassEditData
    {
        public MassEditData(object obj, string shownProperty, Type objectType)
        {
            OriginalItem = obj;
            AllowChange = true;
            ObjectType = objectType;
            // Single throws if the type has no property named shownProperty, or has more than one.
            var propertyDescriptor = TypeDescriptor.GetProvider(obj)
                                                   .GetTypeDescriptor(objectType, null)
                                                   .GetProperties()
                                                   .Cast<PropertyDescriptor>()
                                                   .Single(x => x.Name == shownProperty);
            // Activator needs a parameterless constructor, so a non-string reference type without
            // one throws here.
            object defaultValueForPropertyType = (propertyDescriptor.PropertyType == typeof(string))
                                                   ? string.Empty
                                                   : Activator.CreateInstance(propertyDescriptor.PropertyType);
            object originalItemValue = OriginalItem.GetForPropertyDescriptor(propertyDescriptor);
            // Nullable dates are shown in the current culture's short date pattern ("d"). A null
            // date becomes an empty string.
            if (propertyDescriptor.PropertyType == typeof(Nullable<DateTime>))
            {
                SourceValue = originalItemValue == null
                                ? string.Empty
                                : ((DateTime)originalItemValue).ToString("d");
            }
            else
            {
                // In both remaining branches a null value becomes an empty string; any other value
                // is turned into text by ToString.
                if (propertyDescriptor.PropertyType == typeof(string))
                    SourceValue = (originalItemValue ?? defaultValueForPropertyType).ToString();
                else
                    SourceValue = originalItemValue == null ? string.Empty : originalItemValue.ToString();
            }

            // TargetValue starts as the shown text, so a row nobody edits still writes its own
            // text back, converted again, in SetValuesFinally.
            TargetValue = SourceValue;
            ShownProperty = shownProperty;
        }
        /// <summary>
        /// Rows set to false are skipped by SetValuesFinally and keep their object's value.
        /// </summary>
        public bool AllowChange { get; set; }

        public Type ObjectType { get; set; }

        public object OriginalItem { get; set; }

        public string ShownProperty { get; set; }

        public string SourceValue { get; set; }

        /// <summary>
        /// Typed as object so an editor can store either text or a value; SetValuesFinally converts
        /// it.
        /// </summary>
        public object TargetValue { get; set; }
    }

    public class MassEditDataList : List<MassEditData>
    {
        #region Fields

        private readonly Type _objectType;

        private readonly List<object> _objects;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Leaves _objects null and ShownProperty unset, so PropertyType throws on a list built
        /// this way.
        /// </summary>
        public MassEditDataList()
        {
        }

        /// <summary>
        /// Each object gets one row for the same property and type. The objects are also kept,
        /// because PropertyType reads from them.
        /// </summary>
        public MassEditDataList(List<object> objects, string shownProperty, Type objectType)
        {
            ShownProperty = shownProperty;
            _objects      = objects;
            _objectType   = objectType;
            foreach (var obj in _objects)
            {
                Add(new MassEditData(obj, shownProperty, _objectType));
            }
        }

        #endregion

        #region Public Properties

        public Type ObjectType
        {
            get { return _objectType; }
        }

        /// <summary>
        /// Takes the property's type from the runtime type of the first object, so the list must
        /// not be empty; an empty list throws.
        /// </summary>
        public Type PropertyType
        {
            get
            {
                return TypeDescriptor.GetProvider(_objectType)
                                     .GetTypeDescriptor(_objects[0].GetType(), null)
                                     .GetProperties()
                                     .Cast<PropertyDescriptor>()
                                     .Single(x => x.Name == ShownProperty).PropertyType;
            }
        }

        #endregion

        #region Properties

        private string ShownProperty { get; set; }

        #endregion

        /// <summary>
        /// Writes back each row whose AllowChange is true. The flags choose the conversion, and
        /// isValueListGrid wins when both are true.
        /// </summary>
        public void SetValuesFinally(bool isValueListGrid = false, bool isDateTimeGrid = false)
        {
            foreach (var massEditData in this)
            {
                if (massEditData.AllowChange)
                {
                    object originalItem = massEditData.OriginalItem;
                    // The descriptor is looked up again for each row by the row's own type and
                    // property name.
                    var propertyDescriptor = TypeDescriptor.GetProvider(originalItem)
                                                           .GetTypeDescriptor(massEditData.ObjectType, null)
                                                           .GetProperties()
                                                           .Cast<PropertyDescriptor>()
                                                           .Single(x => x.Name == massEditData.ShownProperty);
                    if (isValueListGrid)
                    {
                        // TargetValue must be the text of an integer, e.g. "3" sets 3. A null or
                        // non-numeric value throws.
                        propertyDescriptor.SetValue(originalItem,
                                                    int.Parse(massEditData.TargetValue.ToString()));
                    }
                    else if (isDateTimeGrid)
                    {
                      // A null or empty entry clears the date.
                      if (massEditData.TargetValue == null || string.Empty.Equals(massEditData.TargetValue))
                      {
                        propertyDescriptor.SetValue(originalItem, null);
                      }
                      else
                      {
                        // Needs a Nullable property type. Convert.ChangeType parses the text with
                        // the current culture, which matches the "d" format used when reading.
                        var newValue = Convert.ChangeType(massEditData.TargetValue, Nullable.GetUnderlyingType(propertyDescriptor.PropertyType));
                        propertyDescriptor.SetValue(originalItem, newValue);
                      }
                    }
                    else
                    {
                        // String properties take TargetValue unchanged, so an empty entry stays an
                        // empty string rather than null.
                        if (propertyDescriptor.PropertyType == typeof(string))
                            propertyDescriptor.SetValue(originalItem, massEditData.TargetValue);
                        else
                        {
                            // For every other type, a null or empty entry sets null.
                            if (massEditData.TargetValue == null || string.Empty.Equals(massEditData.TargetValue))
                            {
                                propertyDescriptor.SetValue(originalItem, null);
                                continue;
                            }

                            // Converts to the underlying type of a Nullable, or else to the
                            // property type itself; e.g. "42" on an int? property becomes the int
                            // 42.
                            var newValue = Convert.ChangeType(massEditData.TargetValue,
                                                              Nullable.GetUnderlyingType(
                                                                  propertyDescriptor.PropertyType) ?? propertyDescriptor.PropertyType);
                            propertyDescriptor.SetValue(originalItem, newValue);
                        }
                    }
                }
            }
        }
    }
}
