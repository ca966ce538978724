/*
 * Exposes a property of a child object as if it belonged to the parent: GetValue and SetValue
 * reach the child through a delegate applied to the parent component, then read or write the named
 * child property by reflection. Subclasses change only that last step through the two virtual
 * hooks.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Lanvolia.WcfClient.Common.TypeDescriptors.TypeDescriptors
{
  internal class ParentChildPropertyDescriptor<TParent, TChild> : PropertyDescriptor where TChild : class
  {
    protected readonly PropertyInfo PropertyInfoChildProperty;
    private readonly Type _childPropertyType;
    private readonly string _displayName;
    private readonly Func<TParent, TChild> _getChildPropertyValueFromInstance;

    /// <summary>
    /// The base name is the column id, while DisplayName returns the separate display name; an
    /// unknown property name fails here at construction rather than on first access.
    /// </summary>
    public ParentChildPropertyDescriptor(string displayName, string columnId, string propertyName, System.Type childPropertyType, Func<TParent, TChild> getChildPropertyValueFromInstance, object columnConfig)
      : base(columnId, null)
    {
      _displayName = displayName;
      _childPropertyType = childPropertyType;
      PropertyInfoChildProperty = typeof(TChild).GetProperty(propertyName);
      if (PropertyInfoChildProperty == null)
      {
        throw new Exception(String.Format("ParentChildPropertyDescriptor exception - Property '{0}' in Type '{1}' not found! Please check the object type for the data binding source!", propertyName, typeof(TChild).Name));
      }
      
      this._getChildPropertyValueFromInstance = getChildPropertyValueFromInstance;
    }

    /// <summary>
    /// Reports the type given to the constructor, which a subclass may set differently from the
    /// reflected property's type.
    /// </summary>
    public override Type PropertyType
    {
      get { return _childPropertyType; }
    }

    public override bool IsReadOnly
    {
      get { return false; }
    }

    public override Type ComponentType
    {
      get { return typeof(TChild); }
    }

    public override string DisplayName
    {
      get
      {
        return _displayName;
      }
    }

    public override object GetValue(object component)
    {
      // The component is cast to TParent, so an object of another type throws; a null child yields
      // null.
      var managedRole = this._getChildPropertyValueFromInstance((TParent)component);
      if (managedRole == null)
      {
        return null;
      }

      return GetValueFromChildReference(managedRole);
    }

    public override void SetValue(object component, object value)
    {
      var referenceAssignment = this._getChildPropertyValueFromInstance((TParent)component);
      // With no child object, the value is dropped without error.
      if (referenceAssignment == null)
      {
        return;
      }

      SetValueFromChildReference(referenceAssignment, value);
    }

    public override void ResetValue(object component)
    {
      // Resets to a new instance of the reflected property type, which must be a value type or
      // have a public parameterless constructor; for an int property the reset value is 0.
      this.SetValue(component, Activator.CreateInstance(PropertyInfoChildProperty.PropertyType));
    }

    public override bool CanResetValue(object component)
    {
      return true;
    }

    public override bool ShouldSerializeValue(object component)
    {
      return this.GetValue(component) != null;
    }

    public override int GetHashCode()
    {
      return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
    }

    protected virtual void SetValueFromChildReference(TChild referenceValue, object value)
    {
      PropertyInfoChildProperty.SetValue(referenceValue, value);
    }

    protected virtual object GetValueFromChildReference(TChild referenceValue)
    {
      return this.PropertyInfoChildProperty.GetValue(referenceValue);
    }
  }
}
