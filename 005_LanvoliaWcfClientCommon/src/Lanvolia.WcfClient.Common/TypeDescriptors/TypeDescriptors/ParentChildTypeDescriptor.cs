/*
 * Replaces a parent type's flat property list with generated property descriptors that expose
 * values of nested child objects and of list items as extra columns. GetProperties walks the base
 * descriptors once and sends each one to one of three builders: list properties registered by
 * SetChildListProperties, child objects registered by SetChildProperties, and all others, which
 * are expanded only when a configurator is registered for their type. Each builder compiles a
 * getter from the parent to the object that holds the value, then creates the descriptor type the
 * configurator picks, once per column config. All configuration, including the instance whose
 * lists are read, must be set before the first GetProperties call, because the result is cached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Evlevel.Common.Extensions;

namespace Lanvolia.WcfClient.Common.TypeDescriptors.TypeDescriptors
{
    /// <summary>
    /// Wraps the parent's descriptor. All configuration is read only once, when the cache is first
    /// built.
    /// </summary>
    public sealed class ParentChildTypeDescriptor<TParent> : CustomTypeDescriptor
    {
	/// <summary>
	/// Registration record for one list property. An empty ColumnName and ColumnValue pair selects
	/// the item's first two properties, and CreateColumnId post-processes every generated column
	/// id.
	/// </summary>
	private class ChildPropertyInfo
	{
	    public string ChildPropertyName { get; set; }
	    public string ColumnName { get; set; }
	    public string ColumnValue { get; set; }
	    public Func<string, string> CreateColumnId { get; set; }
	}

	/// <summary>
	/// Configurators are keyed by exact property type. A type missing here makes child and list
	/// members use the default configurator, while plain parent properties are left unexpanded.
	/// </summary>
	public Dictionary<Type, ParentChildPropertyDescriptorConfigurator<TParent>>
	    UserPropertyDescriptorConfigurators { get; private set; }

	/// <summary>
	/// Property types whose original descriptor is kept in the output ahead of the generated ones,
	/// matched by exact type equality.
	/// </summary>
	public List<Type> PreservedPropertyTypes { get; private set; }

	/// <summary>
	/// Object whose list properties are enumerated to learn how many item columns exist. Each
	/// SetChildListProperties call replaces it, so the last call wins.
	/// </summary>
	private TParent _instance;

	/// <summary>
	/// Keyed by list property name, so Add throws if the same list property is registered twice.
	/// </summary>
	private readonly Dictionary<string, ChildPropertyInfo> _childListProperty =
	    new Dictionary<string, ChildPropertyInfo>();

	/// <summary>
	/// Selectors for child objects to flatten. A property is matched by comparing PropertyName() of
	/// each selector with the base descriptor's name.
	/// </summary>
	private readonly List<Expression<Func<TParent, object>>> _childProperties =
	    new List<Expression<Func<TParent, object>>>();

	/// <summary>
	/// Built on the first GetProperties call and returned unchanged afterwards.
	/// </summary>
	private PropertyDescriptorCollection _cache;

	private readonly ParentChildPropertyDescriptorConfigurator<TParent> _defaultPropertyDescriptorConfigurator =
	    new ParentChildPropertyDescriptorConfigurator<TParent>();

	/// <summary>
	/// For each child property name, mappings that replace the column id of one nested member.
	/// </summary>
	private readonly Dictionary<string, List<PropertyMapping>> _childPropertyNameOverrides =
	    new Dictionary<string, List<PropertyMapping>>();

	public ParentChildTypeDescriptor(ICustomTypeDescriptor parent)
	    : base(parent)
	{
	    this.UserPropertyDescriptorConfigurators =
		   new Dictionary<Type, ParentChildPropertyDescriptorConfigurator<TParent>>();
	    this.PreservedPropertyTypes = new List<Type>();
	}

	/// <summary>
	/// Only records the selectors. The flattening happens when the cache is built.
	/// </summary>
	public void SetChildProperties(params Expression<Func<TParent, object>>[] childProperties)
	{
	    this._childProperties.AddRange(childProperties);
	}

        /// <summary>
        /// Registers a list property with default columns: item properties 0 and 1 give the column
        /// name and value, and column ids pass through unchanged.
        /// </summary>
        public void SetChildListProperties(
              TParent instance
            , Expression<Func<TParent, IEnumerable<object>>> childListProperty)
	{
	    this.SetChildListProperties(instance, childListProperty, null, null, x => x);
	}

        public void SetChildListProperties(
              TParent instance
            , Expression<Func<TParent, IEnumerable<object>>> childListProperty
            , string columnName
            , string columnValue
            , Func<string, string> createColumnId)
	{
	    // Validation runs before anything is stored, so a rejected registration changes neither
	    // _childListProperty nor _instance.
	    VerifyChildListProperty(childListProperty, columnName, columnValue);               

	    var childPropertyName = childListProperty.PropertyName();

	    this._childListProperty.Add(childPropertyName, new ChildPropertyInfo
		{
		    ChildPropertyName = childPropertyName,
		    ColumnName = columnName,
		    ColumnValue = columnValue,
		    CreateColumnId = createColumnId
		});

	    this._instance = instance;
	}

	/// <summary>
	/// For example, selecting x.Address with "City" and "Town" makes every column generated from
	/// Address.City use the id "Town".
	/// </summary>
	public void AddChildPropertyNameOverride(
	    Expression<Func<TParent, object>> childProperty, string oldPropertyName, string newPropertyName)
	{
	    var propertyName = childProperty.PropertyName();
	    this._childPropertyNameOverrides.TryGetOrSetValue(propertyName, x => new List<PropertyMapping>())
				  .Add(new PropertyMapping(oldPropertyName, newPropertyName));
	}

	public override PropertyDescriptorCollection GetProperties()
	{
	    return this.GetProperties(null);
	}

	/// <summary>
	/// The attributes take effect only on the first call; later calls return the cached collection
	/// whatever they pass. Each base descriptor is replaced by the list its builder returns, so the
	/// output keeps the base order.
	/// </summary>
	public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
	{
	    if (this._cache == null)
	    {
		var properties = base.GetProperties(attributes).Cast<PropertyDescriptor>().ToList();
		var needed = new List<PropertyDescriptor>();

		foreach (var pd in properties)
		{
		    List<PropertyDescriptor> propertyDescriptors;
		    // The list registration is checked first, so a property registered both as a list and
		    // as a child is treated as a list.
		    if (this._childListProperty.ContainsKey(pd.Name))
		    {
			propertyDescriptors = this.CreateChildListPropertyDescriptors(pd);
		    }
		    else if (this._childProperties.Any(x => x.PropertyName() == pd.Name))
		    {
			propertyDescriptors = this.CreateChildPropertyDescriptors(pd);
		    }
		    else
		    {
			propertyDescriptors = this.CreatePropertyDescriptors(pd);
		    }

		    needed.AddRange(propertyDescriptors);
		}

		// Passing true makes the collection read-only, so callers can't alter the shared cache.
		this._cache = new PropertyDescriptorCollection(needed.ToArray(), true);
	    }
	    return this._cache;
	}

        /// <summary>
        /// Enforces the registration rules for a list property by throwing a plain Exception with a
        /// descriptive message on the first rule that fails.
        /// </summary>
        private static void VerifyChildListProperty(
	    Expression<Func<TParent, IEnumerable<object>>> childListProperty, string columnName, string columnValue)
	{
	    var childPropertyName = childListProperty.PropertyName();

	    // The names must come as a pair: both set, or both null or empty. One without the other
	    // throws.
	    if (string.IsNullOrEmpty(columnName) != string.IsNullOrEmpty(columnValue))
		throw new Exception(
			string.Format(
				    "Element type of IList<> property '{0}' was misconfigured. ColumnName was '{1}', ColumnValue was '{2}'. Empty or Null values are not allowed!"
				  , childPropertyName
				  , columnName
				  , columnValue));

	    // Resolves the declared type of the selected property through the nested helper.
	    var collectionType = ExpressionExtensionsInternal.PropertyType(childListProperty);

            // Accepts a declared IList<T>, or any type that implements IList<>; otherwise it
            // throws.
            if (!collectionType.IsGenericType || collectionType.GetGenericTypeDefinition() != typeof(IList<>))
            {
                if (collectionType.GetInterface(typeof(IList<>).FullName) == null)
                {
                    throw new Exception(string.Format("Couldn't find element type of IList<> property '{0}'", childPropertyName));
                }
            }

            // The element type is the declared collection type's first generic argument; for
            // example, List<Entry> yields Entry.
            var type = collectionType.GetGenericArguments()[0];

            // Primitive element types such as int are rejected, since their columns come from the
            // element's properties.
            if (type.IsPrimitive)
                throw new Exception(
                    string.Format("Element type of IList<> property '{0}' has to be a reference type", childPropertyName));

            var properties = type.GetProperties();

            // Without explicit names, the element type must have exactly two public properties,
            // because they are later picked by position 0 and 1.
            if (string.IsNullOrEmpty(columnName) && string.IsNullOrEmpty(columnValue) && properties.Length != 2)
            {
                throw new Exception(
                    string.Format("Element type of IList<> property '{0}' doesn't have exact 2 properties (first: column name, second: column value). Please config which properties should be used for column name and column value", childPropertyName));
            }
        }

	/// <summary>
	/// True when the descriptor's property type is listed in PreservedPropertyTypes.
	/// </summary>
	private bool ShouldPreserveProperty(PropertyDescriptor pd)
	{
	    return this.ShouldPreserveProperty(pd.PropertyType);
	}

	private bool ShouldPreserveProperty(Type type)
	{
	    return this.PreservedPropertyTypes.Any(x => x == type);
	}

        /// <summary>
        /// Expands a plain parent property only when a configurator exists for its exact type;
        /// otherwise the original descriptor passes through alone.
        /// </summary>
        private List<PropertyDescriptor> CreatePropertyDescriptors(PropertyDescriptor originalProperty)
	{
	    var configurator = this.ExistConfigurator(originalProperty.PropertyType);

	    if (configurator == null)
	    {
		return new List<PropertyDescriptor> { originalProperty };
	    }

	    // The compiled getter is the identity on the parent, so the generated descriptors receive
	    // the parent itself and originalProperty.Name as their property name.
	    var instanceParameter = Expression.Parameter(typeof(TParent), "instance");
	    var lambdaExpression = Expression.Lambda(instanceParameter, instanceParameter);
	    var lambdaDelegate = lambdaExpression.Compile();
	    var lambdaType = typeof(Func<,>).MakeGenericType(typeof(TParent), typeof(TParent));
            // Convert.ChangeType returns a value that isn't IConvertible as is when its type
            // already equals the target type. That holds here because Expression.Lambda typed the
            // delegate as Func<TParent, TParent>.
            var lambdaExpressionConverted = Convert.ChangeType(lambdaDelegate, lambdaType);

	    var needed = new List<PropertyDescriptor>();

	    if (this.ShouldPreserveProperty(originalProperty))
	    {
		needed.Add(originalProperty);
	    }

	    // The configurator decides which descriptor class to instantiate for this parent and
	    // property type pair.
	    var propertyType = configurator.GetChildPropertyDescriptorType(typeof(TParent), originalProperty.PropertyType);

	    // One descriptor per column config. For example, three configs for Price yield three
	    // columns, each with the display name and id the configurator builds from "Price" and that
	    // config.
	    foreach (var columnConfig in configurator.GetColumnConfig())
	    {
		// Activator picks the constructor at runtime by the argument list, so the chosen
		// descriptor type must accept display name, id, property name, type, getter and config.
		var createdPropertyDescriptor =
		    Activator.CreateInstance(
			    propertyType
			  , configurator.CreateDisplayName(originalProperty.Name, columnConfig)
			  , configurator.CreateColumnId(originalProperty.Name, columnConfig)
			  , originalProperty.Name
			  , originalProperty.PropertyType
			  , lambdaExpressionConverted
			  , columnConfig);

		needed.Add((PropertyDescriptor)createdPropertyDescriptor);
	    }

	    return needed;
	}

        /// <summary>
        /// Flattens a registered child object. Every public property of the child's type becomes
        /// one or more columns, read through a getter that goes from the parent to the child.
        /// </summary>
        private List<PropertyDescriptor> CreateChildPropertyDescriptors(PropertyDescriptor originalProperty)
	{
	    var property = originalProperty;
	    // Looks up the child property on TParent by name, so it must be a public property of the
	    // parent type.
	    var getMethod = typeof(TParent).GetProperty(originalProperty.Name).GetGetMethod();
	    var properties = property.PropertyType.GetProperties();

	    var needed = new List<PropertyDescriptor>();

	    if (this.ShouldPreserveProperty(originalProperty))
	    {
		needed.Add(originalProperty);
	    }

	    foreach (var pd in properties)
	    {
		// The getter calls the parent's getter for the child property, so it is the same for every
		// member but is rebuilt for each one.
		var instanceParameter = Expression.Parameter(typeof(TParent), "instance");
		var lambdaExpression =
		    Expression.Lambda(Expression.Call(instanceParameter, getMethod), instanceParameter);
		var lambdaDelegate = lambdaExpression.Compile();
		var lambdaType = typeof(Func<,>).MakeGenericType(typeof(TParent), property.PropertyType);
                // This passes the delegate through unchanged, because its inferred type,
                // Func<TParent, child type>, equals lambdaType.
                var lambdaExpressionConverted = Convert.ChangeType(lambdaDelegate, lambdaType);

		// The configurator is chosen by the member's type, falling back to the default one.
		var configurator = this.GetConfigurator(pd.PropertyType);
		var type = configurator.GetChildPropertyDescriptorType(property.PropertyType, pd.PropertyType);

		// A flattened member whose type is also preserved gets one extra descriptor, named plainly
		// after the member and given a null column config.
		if (configurator.IsFlattenedType(pd.PropertyType) && this.ShouldPreserveProperty(pd.PropertyType))
		{
		    needed.Add(
			(PropertyDescriptor)Activator.CreateInstance(
			    type
			  , pd.Name
			  , pd.Name
			  , pd.Name
			  , pd.PropertyType
			  , lambdaExpressionConverted
			  , null)); // add original including original displayname and id (without additional columnconfig definitions)
		}                  

                foreach (var columnConfig in configurator.GetColumnConfig())
                {
		    var columnName = configurator.CreateDisplayName(pd.Name, columnConfig);
		    var columnId = configurator.CreateColumnId(pd.Name, columnConfig);
		    
		    // Overrides are looked up by the parent-level child property name and matched against
		    // the nested member name. A match replaces only the id; the display name stays.
		    if (this._childPropertyNameOverrides.ContainsKey(originalProperty.Name))
		    {
			var overrides = this._childPropertyNameOverrides[originalProperty.Name];
			// SingleOrDefault throws if two overrides for this child share the same old name.
			var r = overrides.SingleOrDefault(x => x.OldMapping == pd.Name);
			if (r != null)
			{
			    columnId = r.NewMapping;
			}
		    }

		    var propertyDescriptor = Activator.CreateInstance(
			type
			, columnName
			, columnId
			, pd.Name
			, pd.PropertyType
			, lambdaExpressionConverted
			, columnConfig);

		    needed.Add(
			(PropertyDescriptor)propertyDescriptor);
		}
	    }

	    return needed;
	}

        /// <summary>
        /// Builds columns from the current contents of a registered list on _instance. Each item
        /// yields one column per config, named by the value of its name property and reading its
        /// value property through an indexed getter.
        /// </summary>
        private List<PropertyDescriptor> CreateChildListPropertyDescriptors(PropertyDescriptor originalProperty)
	{
	    // The dictionary lookup can't fail here, because GetProperties calls this builder only for
	    // names contained in _childListProperty.
	    var childPropConfig = this._childListProperty[originalProperty.Name];
	    var property = typeof(TParent).GetProperty(originalProperty.Name);
	    var getMethod = property.GetGetMethod();
	    // "Item" is the indexer's property name, used below to build list[index] expressions.
	    var listItemProperty = property.PropertyType.GetProperty("Item");
	    var needed = new List<PropertyDescriptor>();

	    if (this.ShouldPreserveProperty(originalProperty))
	    {
		needed.Add(originalProperty);
	    }

	    // The column count is fixed by the list as it is now; items added or removed later don't
	    // change the cached descriptors.
	    var enumerable = (IEnumerable)getMethod.Invoke(this._instance, null);

	    int counter = 0;
	    foreach (var item in enumerable)
	    {
		var itemType = item.GetType();
		var properties = itemType.GetProperties();

		int propIdxColumnName; int propIdxColumnValue;
		// With no configured names, positions 0 and 1 of the item's runtime properties give the
		// name and value; otherwise both are found by name.
		if (string.IsNullOrEmpty(childPropConfig.ColumnName) && string.IsNullOrEmpty(childPropConfig.ColumnValue))
		{
		    propIdxColumnName = 0;
		    propIdxColumnValue = 1;
		}
		else
		{
		    propIdxColumnName = properties.FirstIndex(x => x.Name == childPropConfig.ColumnName);
		    propIdxColumnValue = properties.FirstIndex(x => x.Name == childPropConfig.ColumnValue);
		}

		var instanceParameter = Expression.Parameter(typeof(TParent), "instance");
		var listVariable = Expression.Variable(property.PropertyType, "list");
		// Each getter captures its item's position as a constant, so column n always reads list[n]
		// of whichever parent it is given.
		var indexerType = Expression.Constant(counter, typeof(int));
		var callGetterMethodExpression = Expression.Call(instanceParameter, getMethod);
		// Count is looked up on the property type's interfaces; for an IList<T> property these
		// include ICollection<T>, which declares Count.
		var countPropertyInfo = property.PropertyType.GetInterfaces().SelectMany(x => x.GetProperties()).First(p => p.Name == "Count");
		var countPropertyExpression = Expression.Call(listVariable, countPropertyInfo.GetGetMethod());

		var exceptionMessage = string.Format(
		    "{0}.{1}. {2}Please call \"EnsureDynamicProperties\"",
		    typeof(TParent).Name,
		    property.Name,
		    Environment.NewLine);
		// If the list is empty when the getter runs, it throws one prebuilt
		// ArgumentOutOfRangeException whose message names the parent type and property and asks
		// for EnsureDynamicProperties.
		var throwException =
		    Expression.IfThen(
			Expression.Equal(countPropertyExpression, Expression.Constant(0)),
			Expression.Throw(Expression.Constant(new ArgumentOutOfRangeException("index", exceptionMessage))));

		// The body reads the list into a local, runs the empty check and indexes the list. It then
		// converts the result to the item's runtime type, so the delegate is typed Func<TParent,
		// itemType>.
		var lambdaExpression =
		    Expression.Lambda(Expression.Convert(
			Expression.Block(
			    new[] { listVariable },
			    Expression.Assign(listVariable, callGetterMethodExpression),
			    throwException,
			    Expression.MakeIndex(listVariable, listItemProperty, new List<Expression> { indexerType })),
			itemType),
			instanceParameter);

		var lambdaDelegate = lambdaExpression.Compile();
		var lambdaType = typeof(Func<,>).MakeGenericType(typeof(TParent), itemType);
                var lambdaExpressionConverted = Convert.ChangeType(lambdaDelegate, lambdaType);

		// The display name is the item's name property rendered with ToString. For example, an
		// item whose name property holds "Color" yields columns built from "Color".
		var originalDisplayName = properties[propIdxColumnName].GetValue(item, null).ToString();
		var columnValueProperty = properties[propIdxColumnValue];
		// The configurator is chosen by the value property's type, so for example a decimal value
		// column uses the configurator registered for decimal.
		var configurator = this.GetConfigurator(columnValueProperty.PropertyType);
		var type = configurator.GetChildPropertyDescriptorType(itemType, columnValueProperty.PropertyType);

		foreach (var columnConfig in configurator.GetColumnConfig())
		{
		    var displayName = configurator.CreateDisplayName(originalDisplayName, columnConfig);
		    // The configurator's id is passed through the registration's CreateColumnId, which is
		    // the identity in the short overload.
		    var columnId = childPropConfig.CreateColumnId(configurator.CreateColumnId(originalDisplayName, columnConfig));

		    var propertyDescriptor = Activator.CreateInstance(
			type, displayName, columnId, columnValueProperty.Name, columnValueProperty.PropertyType, lambdaExpressionConverted,
			columnConfig);

		    needed.Add((PropertyDescriptor)propertyDescriptor);
		}

		counter++;
	    }

	    return needed;
	}

        /// <summary>
        /// Always returns a configurator: the registered one for the exact type, or the default.
        /// </summary>
        private ParentChildPropertyDescriptorConfigurator<TParent> GetConfigurator(Type type)
        {
            return ExistConfigurator(type) ?? _defaultPropertyDescriptorConfigurator;
        }

        /// <summary>
        /// Returns null when no configurator is registered for the exact type.
        /// CreatePropertyDescriptors uses that null to skip expansion.
        /// </summary>
        private ParentChildPropertyDescriptorConfigurator<TParent> ExistConfigurator(Type type)
        {
            ParentChildPropertyDescriptorConfigurator<TParent> configurator;
            return this.UserPropertyDescriptorConfigurators.TryGetValue(type, out configurator) ? configurator : null;
        }

        /// <summary>
        /// Resolves the PropertyInfo a selector lambda reads, to learn the declared property type.
        /// </summary>
        private static class ExpressionExtensionsInternal
        {
            public static Type PropertyType<T>(Expression<Func<T, object>> selector)
            {
                return ExpressionExtensionsInternal.PropertyType((LambdaExpression)selector);
            }

            public static Type PropertyType(LambdaExpression selector)
            {
                return PropertyInfo(selector).PropertyType;
            }

            /// <summary>
            /// A null selector throws ArgumentNullException. A body that isn't a member access, or
            /// a member that isn't a property, throws ArgumentException.
            /// </summary>
            public static PropertyInfo PropertyInfo(LambdaExpression selector)
            {
                if (selector == null)
                {
                    throw new ArgumentNullException("selector");
                }
                var memberExpression = GetMemberExpression(selector);

                if (memberExpression == null)
                {
                    throw new ArgumentException("Must be a MemberExpression.", "selector");
                }
                var memberType = memberExpression.Member.MemberType;
                if (memberType == MemberTypes.Property)
                {
                    return (PropertyInfo)memberExpression.Member;
                }

                throw new ArgumentException("MemberExpression must use a property or field.", "selector");
            }

            /// <summary>
            /// Unwraps one Convert node, as produced when a value-type property is boxed to object
            /// in the selector; other body kinds return null.
            /// </summary>
            private static MemberExpression GetMemberExpression(LambdaExpression property)
            {
                if (property.Body.NodeType == ExpressionType.Convert)
                {
                    return ((UnaryExpression)property.Body).Operand as MemberExpression;
                }
                if (property.Body.NodeType == ExpressionType.MemberAccess)
                {
                    return property.Body as MemberExpression;
                }
                return null;
            }
        }
    }

    /// <summary>
    /// Pairs a nested member name with the column id that replaces it in
    /// CreateChildPropertyDescriptors.
    /// </summary>
    public class PropertyMapping
    {
	public PropertyMapping(string oldMapping, string newMapping)
	{
	    OldMapping = oldMapping;
	    NewMapping = newMapping;
	}

	public string OldMapping { get; set; }

	public string NewMapping { get; set; }
    }
}
