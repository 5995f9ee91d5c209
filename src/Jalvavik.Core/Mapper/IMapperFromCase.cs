namespace Jalvavik.Core.Mapper
{
    /// <summary>
    /// Maps from an intermediate type to the given type.
    /// </summary>
    /// <typeparam name="TTarget">The target type being mapped to.</typeparam>
    public interface IMapperFromCase<TTarget, TIntermediate>
    {
        /// <summary>
        /// Maps from an intermediate type to the given type.
        /// </summary>
        /// <param name="item">The item to map.</param>
        /// <param name="context">The context.</param>
        /// <returns>The given type.</returns>
        TTarget MapFromModel(TIntermediate item, object context);

        /// <summary>
        /// Maps an item from an intermediate type to a given type.
        /// </summary>
        /// <param name="item">The item to map.</param>
        /// <returns>The given type.</returns>
        public TTarget MapFromModel(TIntermediate item) => MapFromModel(item, null);
    }
}
