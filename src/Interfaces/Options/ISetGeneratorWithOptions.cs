namespace Quest.Schema.Common.Interfaces.Options
{
    /// <summary>
    /// Marks a set generator whose declarations depend on options (an <see cref="OptionsStorage"/>) of the generation.
    /// </summary>
    public interface ISetGeneratorWithOptions
    {
    }
}
