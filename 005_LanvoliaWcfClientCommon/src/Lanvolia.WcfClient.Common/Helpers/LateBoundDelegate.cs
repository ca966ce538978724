/*
 * Delegate signatures for calling constructors, fields, properties and methods on objects typed
 * only as object, so callers can invoke members chosen at run time. The target is always passed as
 * a parameter. The two value-type setters take it by ref, so a setter can hand back the changed
 * value-type instance.
 */
namespace Lanvolia.WcfClient.Common.Helpers
{
    public delegate object LateBoundParamsCtor(params object[] parameters);

    public delegate object LateBoundCtor();

    public delegate object LateBoundFieldGet(object target);

    public delegate void LateBoundFieldSet(object target, object value);

    public delegate object LateBoundFunc(object target, params object[] arguments);

    public delegate void LateBoundAction(object target, params object[] arguments);

    public delegate object LateBoundPropertyGet(object target);

    public delegate void LateBoundPropertySet(object target, object value);

    public delegate void LateBoundValueTypeFieldSet(ref object target, object value);

    public delegate void LateBoundValueTypePropertySet(ref object target, object value);
}
