namespace Jalvavik.Core.Mapper
{
    /// <summary>
    /// Maps from a given type to an intermediate type.
    /// </summary>
    /// <typeparam name="TSource">The type being mapped from.</typeparam>
    public interface IMapperToCase<TSource, TIntermediate>
    {
        /// <summary>
        /// Maps from a given type to an intermediate type.
        /// </summary>
        /// <param name="source">The item to map.</param>
        /// <param name="context">The context.</param>
        /// <returns>An intermediate type.</returns>
        TIntermediate MapToModel(TSource source, object context);

        /// <summary>
        /// Maps an item from a given type to an intermediate type.
        /// </summary>
        /// <param name="source">The item to map.</param>
        /// <returns>An intermediate type.</returns>
        public TIntermediate MapToModel(TSource source) => MapToModel(source, null);
    }
}
