/*
 * Property descriptor for a MultilanguageString property of a child object. With a language code
 * it reads and writes that one language's text as a string column; without one it returns the
 * whole MultilanguageString, and setting only makes sure the object exists.
 */
using Lanvolia.WcfClient.Common.Helpers;

namespace Lanvolia.WcfClient.Common.TypeDescriptors.TypeDescriptors
{
  internal class MultilanguageStringPropertyDescriptor<TParent, TChild> : ParentChildPropertyDescriptor<TParent, TChild> where TChild : class
  {
    private readonly string _lanuageCode;

    /// <summary>
    /// A non-null columnConfig, for example "de", becomes the language code and makes PropertyType
    /// string; a null one keeps the child property's own type.
    /// </summary>
    public MultilanguageStringPropertyDescriptor(string displayName, string columnId, string propertyName, System.Type childPropertyType, System.Func<TParent, TChild> getChildPropertyValueFromInstance, object columnConfig)
        : base(displayName, columnId, propertyName, columnConfig == null ? childPropertyType : typeof(string), getChildPropertyValueFromInstance, columnConfig)
    {
      if (columnConfig != null)
      {
        this._lanuageCode = columnConfig.ToString();
      }
    }

    public override int GetHashCode()
    {
      return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
    }

    protected override object GetValueFromChildReference(TChild referenceValue)
    {
      var value = PropertyInfoChildProperty.GetValue(referenceValue);
      if (value == null)
      {
        return null;
      }

      if (_lanuageCode != null)
      {
        return MultilanguageStringHelper.MultilanguageStringGetter.Invoke(value, new object[] { _lanuageCode });
      }

      // When lanugage code is null acess the whole object
      return value;
    }

    protected override void SetValueFromChildReference(TChild referenceValue, object value)
    {
      var multi = PropertyInfoChildProperty.GetValue(referenceValue);
      if (multi == null)
      {
        // A missing MultilanguageString is created and stored on the child first, so the setter
        // below has an object to write into.
        multi = new Lanvolia.Common.MultilanguageString();
        PropertyInfoChildProperty.SetValue(referenceValue, multi);
      }

      if (_lanuageCode == null)
      {
        return;
      }

      MultilanguageStringHelper.MultilanguageStringSetter.Invoke(multi, new object[] { _lanuageCode, value });
    }
  }
}
