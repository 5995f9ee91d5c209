namespace Jalvavik.Core.Mapper
{
    /// <summary>
    /// Maps from a given type to an intermediate type, and from the intermediate type to another given type.
    /// </summary>
    /// <typeparam name="TSource">The type being mapped from.</typeparam>
    /// <typeparam name="TTarget">The type being mapped to.</typeparam>
    /// <typeparam name="TIntermediate">The intermediate type.</typeparam>
    public interface IBidirectionalMapperCase<TSource, TTarget, TIntermediate> : IMapperToCase<TSource, TIntermediate>, IMapperFromCase<TTarget, TIntermediate>
    {
    }
}
