/*
 * Builds delegates that call methods, read or write fields and properties, and construct objects
 * on targets typed only as object, so members found by reflection can be invoked without
 * reflection on each call. Method calls, getters and constructors are compiled from expression
 * trees that cast the target and each argument from object to the member's declared types. Field
 * and property setters are emitted as IL into DynamicMethods built by the two private factories.
 * Only parameterless-constructor delegates are cached, per type; every other method compiles a new
 * delegate on each call, so callers should keep the result.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Reflection.Emit;

namespace Lanvolia.WcfClient.Common.Helpers
{
    public static class DelegateFactory
    {
        /// <summary>
        /// GetOrAdd may run the factory more than once for the same type when callers race, but the
        /// dictionary keeps a single delegate per type.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, LateBoundCtor> CtorCache = new ConcurrentDictionary<Type, LateBoundCtor>();

        /// <summary>
        /// Compiles (target, arguments) =&gt; ((DeclaringType)target).Method((P0)arguments[0],
        /// ...). The method must be an instance method, because Expression.Call rejects a target
        /// expression for a static one. A wrong target or argument type fails with
        /// InvalidCastException only when the delegate runs.
        /// </summary>
        public static LateBoundAction CreateAction(MethodInfo method)
        {
            if (method == null)
                throw new ArgumentNullException("method");

            if (method.DeclaringType == null)
                throw new ArgumentException("method.DeclaringType");

            ParameterExpression targetExp = Expression.Parameter(typeof(object), "target");
            UnaryExpression typedTargetExp = Expression.Convert(targetExp, method.DeclaringType);

            ParameterExpression argsExp = Expression.Parameter(typeof(object[]), "arguments");
            MethodInfo methodInfo = method;
            // For Foo(int a, string b) this yields (int)arguments[0] and (string)arguments[1]. The
            // int conversion is an unbox, so a boxed long in slot 0 throws InvalidCastException,
            // and an array shorter than two throws an index error.
            UnaryExpression[] argsExps = CreateParameterExpressions(method, argsExp);

            MethodCallExpression callExp = Expression.Call(typedTargetExp, methodInfo, argsExps);

            Expression<LateBoundAction> lambdaExp = Expression.Lambda<LateBoundAction>(callExp, targetExp, argsExp);
            return lambdaExp.Compile();
        }

        public static LateBoundCtor CreateCtor(Type type)
        {
            // Compiles () => (object)new T() using the public parameterless constructor, or the
            // default value for a value type. Expression.New throws for a class without such a
            // constructor, and because that exception leaves the GetOrAdd factory, nothing is
            // cached for the type.
            LateBoundCtor func = CtorCache.GetOrAdd(type, t =>
            {
                NewExpression newExp = Expression.New(type);
                UnaryExpression castExp = Expression.Convert(newExp, typeof(object));
                return Expression.Lambda<LateBoundCtor>(castExp).Compile();
            });

            return func;
        }

        public static LateBoundParamsCtor CreateCtor(ConstructorInfo constructorInfo, IEnumerable<object> ctorParams)
        {
            ParameterExpression paramsExpr = Expression.Parameter(typeof(object[]), "parameters");
            // The sample ctorParams supply only a count and runtime types. Parameter i is cast to
            // ctorParams[i].GetType(), which must fit the constructor's declared parameter type or
            // Expression.New throws. A null sample throws NullReferenceException at GetType. The
            // result is not cached.
            UnaryExpression[] paramsExpr2 = ctorParams.Select(
                (ctorParam, i) =>
                    Expression.Convert(Expression.ArrayIndex(paramsExpr, Expression.Constant(i)), ctorParam.GetType()))
                .ToArray();

            NewExpression ctor = Expression.New(constructorInfo, paramsExpr2);
            return Expression.Lambda<LateBoundParamsCtor>(ctor, paramsExpr).Compile();
        }

        /// <summary>
        /// Same shape as CreateAction, but the call result is converted to object, boxing a
        /// value-type result. Converting a void call to object throws, so the method must return a
        /// value.
        /// </summary>
        public static LateBoundFunc CreateFunc(MethodInfo method)
        {
            if (method == null)
                throw new ArgumentNullException("method");

            if (method.DeclaringType == null)
                throw new ArgumentException("method.DeclaringType");

            ParameterExpression targetExp = Expression.Parameter(typeof(object), "target");
            UnaryExpression typedTargetExp = Expression.Convert(targetExp, method.DeclaringType);

            ParameterExpression argsExp = Expression.Parameter(typeof(object[]), "arguments");
            MethodInfo methodInfo = method;
            UnaryExpression[] argsExps = CreateParameterExpressions(method, argsExp);

            MethodCallExpression callExp = Expression.Call(typedTargetExp, methodInfo, argsExps);
            UnaryExpression castExp = Expression.Convert(callExp, typeof(object));

            Expression<LateBoundFunc> lambdaExp = Expression.Lambda<LateBoundFunc>(castExp, targetExp, argsExp);
            return lambdaExp.Compile();
        }

        /// <summary>
        /// Compiles target =&gt; (object)((DeclaringType)target).field. Expression.Field with a
        /// non-null target rejects a static field, so only instance fields work here.
        /// </summary>
        public static LateBoundFieldGet CreateGet(FieldInfo field)
        {
            if (field == null)
                throw new ArgumentNullException("field");

            if (field.DeclaringType == null)
                throw new ArgumentException("field.DeclaringType");

            ParameterExpression targetExp = Expression.Parameter(typeof(object), "target");
            UnaryExpression typedTargetExp = Expression.Convert(targetExp, field.DeclaringType);
            MemberExpression fieldExp = Expression.Field(typedTargetExp, field);

            UnaryExpression castFieldExp = Expression.Convert(fieldExp, typeof(object));
            Expression<LateBoundFieldGet> lambdaExp = Expression.Lambda<LateBoundFieldGet>(castFieldExp, targetExp);
            return lambdaExp.Compile();
        }

        /// <summary>
        /// Expression.Property throws for a property without a get accessor, and a value-type
        /// property value is boxed on return.
        /// </summary>
        public static LateBoundPropertyGet CreateGet(PropertyInfo property)
        {
            if (property == null)
                throw new ArgumentNullException("property");

            if (property.DeclaringType == null)
                throw new ArgumentException("property.DeclaringType");

            ParameterExpression targetExp = Expression.Parameter(typeof(object), "target");
            UnaryExpression typedTargetExp = Expression.Convert(targetExp, property.DeclaringType);
            MemberExpression propExp = Expression.Property(typedTargetExp, property);
            UnaryExpression castPropExp = Expression.Convert(propExp, typeof(object));

            Expression<LateBoundPropertyGet> lambdaExp = Expression.Lambda<LateBoundPropertyGet>(castPropExp, targetExp);
            return lambdaExp.Compile();
        }

        /// <summary>
        /// Emitted as IL rather than built from an expression tree. The DynamicMethod skips
        /// visibility checks, so private fields of the declaring type can be written.
        /// </summary>
        public static LateBoundFieldSet CreateSet(FieldInfo field)
        {
            if (field == null)
                throw new ArgumentNullException("field");

            if (field.DeclaringType == null)
                throw new ArgumentException("field.DeclaringType");

            Type type = field.DeclaringType;

            DynamicMethod dynamicSetter = CreateDynamicMethod(field, type);

            ILGenerator generator = dynamicSetter.GetILGenerator();

            // Casts argument 0 to the declaring type, converts argument 1 with unbox.any, stores
            // into the field and returns. unbox.any unboxes for a value-type field, where a null
            // value throws NullReferenceException, and acts as castclass for a reference-type
            // field.
            generator.Emit(OpCodes.Ldarg_0);
            generator.Emit(OpCodes.Castclass, type);
            generator.Emit(OpCodes.Ldarg_1);
            generator.Emit(OpCodes.Unbox_Any, field.FieldType);
            generator.Emit(OpCodes.Stfld, field);
            generator.Emit(OpCodes.Ret);

            return (LateBoundFieldSet)dynamicSetter.CreateDelegate(typeof(LateBoundFieldSet));
        }

        public static LateBoundPropertySet CreateSet(PropertyInfo property)
        {
            if (property == null)
                throw new ArgumentNullException("property");

            if (property.DeclaringType == null)
                throw new ArgumentException("property.DeclaringType");

            Type type = property.DeclaringType;
            // GetSetMethod(true) also returns non-public setters. It returns null for a property
            // without a setter, and emitting a call with a null method throws.
            MethodInfo setMethod = property.GetSetMethod(true);
            DynamicMethod dynamicSetter = CreateDynamicMethod(property, type);

            ILGenerator generator = dynamicSetter.GetILGenerator();

            generator.Emit(OpCodes.Ldarg_0);
            generator.Emit(OpCodes.Castclass, type);
            generator.Emit(OpCodes.Ldarg_1);
            generator.Emit(OpCodes.Unbox_Any, property.PropertyType);
            // callvirt dispatches virtually and null-checks the target, so a null target throws
            // NullReferenceException when the delegate runs.
            generator.Emit(OpCodes.Callvirt, setMethod);
            generator.Emit(OpCodes.Ret);

            return (LateBoundPropertySet)dynamicSetter.CreateDelegate(typeof(LateBoundPropertySet));
        }

        /// <summary>
        /// Setters for properties on structs. Calling a setter on a boxed struct would change only
        /// a temporary copy. The delegate therefore takes the boxed target by reference, unboxes it
        /// into a local, calls the setter on the local's address and stores a fresh box of the
        /// modified local back into the caller's variable. The caller sees a new box; the old box
        /// is unchanged.
        /// </summary>
        public static LateBoundValueTypePropertySet CreateValueTypeSet(PropertyInfo property)
        {
            if (property == null)
                throw new ArgumentNullException("property");

            if (property.DeclaringType == null)
                throw new ArgumentException("property.DeclaringType");

            Type type = property.DeclaringType;
            MethodInfo setMethod = property.GetSetMethod(true);
            DynamicMethod dynamicSetter = CreateValueTypeDynamicMethod(property, type);

            ILGenerator generator = dynamicSetter.GetILGenerator();
            generator.DeclareLocal(type);
            dynamicSetter.InitLocals = true;

            generator.Emit(OpCodes.Ldarg_0);
            generator.Emit(OpCodes.Ldind_Ref);
            generator.Emit(OpCodes.Unbox_Any, type);
            generator.Emit(OpCodes.Stloc_0);
            // A struct instance method needs the address of the value as its this argument, hence
            // the address of local 0 rather than its value.
            generator.Emit(OpCodes.Ldloca_S, (byte)0);
            generator.Emit(OpCodes.Ldarg_1);
            generator.Emit(OpCodes.Castclass, property.PropertyType);
            generator.Emit(OpCodes.Call, setMethod);
            // Writing through argument 0 replaces the caller's object reference with the reboxed,
            // updated struct.
            generator.Emit(OpCodes.Ldarg_0);
            generator.Emit(OpCodes.Ldloc_0);
            generator.Emit(OpCodes.Box, type);
            generator.Emit(OpCodes.Stind_Ref);
            generator.Emit(OpCodes.Ret);

            return (LateBoundValueTypePropertySet)dynamicSetter.CreateDelegate(typeof(LateBoundValueTypePropertySet));
        }

        /// <summary>
        /// Both branches create a void method named "Set" plus the member name, taking (object
        /// target, object value) and skipping visibility checks. An interface cannot own a
        /// DynamicMethod, so for interfaces the method is attached to the declaring assembly's
        /// manifest module; otherwise it is attached to the declaring type, which grants access to
        /// that type's private members.
        /// </summary>
        private static DynamicMethod CreateDynamicMethod(MemberInfo member, Type sourceType)
        {
            DynamicMethod dynamicMethod;
            if (sourceType.IsInterface)
            {
                dynamicMethod = new DynamicMethod("Set" + member.Name, (Type)null,
                    new[] { typeof(object), typeof(object) },
                    sourceType.Assembly.ManifestModule, true);
            }
            else
            {
                dynamicMethod = new DynamicMethod("Set" + member.Name, (Type)null,
                    new[] { typeof(object), typeof(object) },
                    sourceType, true);
            }

            return dynamicMethod;
        }

        private static UnaryExpression[] CreateParameterExpressions(MethodInfo method, Expression argumentsParameter)
        {
            // One conversion per declared parameter, reading the object[] slot with the same index
            // as the parameter.
            var expressions = method.GetParameters().Select(
                (parameter, index) =>
                    Expression.Convert(
                        Expression.ArrayIndex(argumentsParameter, Expression.Constant(index)),
                        parameter.ParameterType)).ToArray();
            return expressions;
        }

        /// <summary>
        /// Same as CreateDynamicMethod except that the first parameter is object passed by
        /// reference. This matches the IL in CreateValueTypeSet, which loads through that reference
        /// and stores the reboxed value back into it.
        /// </summary>
        private static DynamicMethod CreateValueTypeDynamicMethod(MemberInfo member, Type sourceType)
        {
            DynamicMethod dynamicMethod;
            if (sourceType.IsInterface)
            {
                dynamicMethod = new DynamicMethod("Set" + member.Name, (Type)null,
                    new[] { typeof(object).MakeByRefType(), typeof(object) },
                    sourceType.Assembly.ManifestModule, true);
            }
            else
            {
                dynamicMethod = new DynamicMethod("Set" + member.Name, (Type)null,
                    new[] { typeof(object).MakeByRefType(), typeof(object) },
                    sourceType, true);
            }

            return dynamicMethod;
        }
    }
}
