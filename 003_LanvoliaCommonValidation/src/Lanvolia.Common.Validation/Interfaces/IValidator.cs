namespace Lanvolia.Common.Validation.Interfaces
{
    /// <summary>
    /// The base of the validators of a dto type.
    /// </summary>
    public interface IValidator<T>
    {
    }
}
