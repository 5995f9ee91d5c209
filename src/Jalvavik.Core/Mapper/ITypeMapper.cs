using System.Collections.Generic;

namespace Jalvavik.Core.Mapper
{
    /// <summary>
    /// Provides services for mapping objects to and from a given type.
    /// </summary>
    public interface ITypeMapper
    {
        /// <summary>
        /// Adds a bidirectional case to the mapper.
        /// </summary>
        /// <typeparam name="TSource">The source type.</typeparam>
        /// <typeparam name="TTarget">The target type.</typeparam>
        /// <typeparam name="TIntermediate">The intermediate type.</typeparam>
        /// <param name="mapper">The mapper instance.</param>
        void AddBidirectionalCase<TSource, TTarget, TIntermediate>(IBidirectionalMapperCase<TSource, TTarget, TIntermediate> mapper);

        /// <summary>
        /// Adds a to case to the mapper.
        /// </summary>
        /// <typeparam name="TSource">The type to map from.</typeparam>
        /// <typeparam name="TIntermediate">The intermediate type.</typeparam>
        /// <param name="mapper">The mapper instance.</param>
        void AddToCase<TSource, TIntermediate>(IMapperToCase<TSource, TIntermediate> mapper);

        /// <summary>
        /// Adds a from case to the mapper.
        /// </summary>
        /// <typeparam name="TTarget">The type being mapped to.</typeparam>
        /// <typeparam name="TIntermediate">The intermediate type.</typeparam>
        /// <param name="mapper">The mapper instance.</param>
        void AddFromCase<TTarget, TIntermediate>(IMapperFromCase<TTarget, TIntermediate> mapper);

        /// <summary>
        /// Removes a bidirectional case from the mapper.
        /// </summary>
        /// <typeparam name="TSource">The type to map from.</typeparam>
        /// <typeparam name="TTarget">The type being mapped to.</typeparam>
        /// <typeparam name="TIntermediate">The intermediate type.</typeparam>
        /// <param name="mapper">The mapper instance to remove.</param>
        void RemoveBidirectionalCase<TSource, TTarget, TIntermediate>(IBidirectionalMapperCase<TSource, TTarget, TIntermediate> mapper);

        /// <summary>
        /// Removes a to case from the mapper.
        /// </summary>
        /// <typeparam name="TSource">The type to map from.</typeparam>
        /// <typeparam name="TIntermediate">The intermediate type.</typeparam>
        /// <param name="mapper">The mapper instance to remove.</param>
        void RemoveToCase<TSource, TIntermediate>(IMapperToCase<TSource, TIntermediate> mapper);

        /// <summary>
        /// Removes a from case from the mapper.
        /// </summary>
        /// <typeparam name="TTarget">The type being mapped to.</typeparam>
        /// <typeparam name="TIntermediate">The intermediate type.</typeparam>
        /// <param name="mapper">The mapper instance to remove.</param>
        void RemoveFromCase<TTarget, TIntermediate>(IMapperFromCase<TTarget, TIntermediate> mapper);

        /// <summary>
        /// Maps a collection of items from the intermediate type to the given type.
        /// </summary>
        /// <param name="items">The items to map.</param>
        /// <param name="context">The context.</param>
        /// <returns>A list of the mapped items.</returns>
        IList<TTarget> MapManyFromModels<TTarget, TIntermediate>(IEnumerable<TIntermediate> items, object context);

        /// <summary>
        /// Maps a collection of items from the intermediate type to the given type.
        /// </summary>
        /// <param name="items">The items to map.</param>
        /// <returns>A list of the mapped items.</returns>
        public IList<TTarget> MapManyFromModels<TTarget, TIntermediate>(IEnumerable<TIntermediate> items) => MapManyFromModels<TTarget, TIntermediate>(items, null);

        /// <summary>
        /// Maps an item from the intermediate type to the given type.
        /// </summary>
        /// <param name="item">The item to map.</param>
        /// <param name="context">The context.</param>
        /// <returns>The item mapped to the given type.</returns>
        TTarget MapFromModel<TTarget, TIntermediate>(TIntermediate item, object context);

        /// <summary>
        /// Maps an item from the intermediate type to the given type.
        /// </summary>
        /// <typeparam name="TTarget">The type to map to.</typeparam>
        /// <param name="item">The item to map.</param>
        /// <returns>The item mapped to the given type.</returns>
        public TTarget MapFromModel<TTarget, TIntermediate>(TIntermediate item) => MapFromModel<TTarget, TIntermediate>(item, null);

        /// <summary>
        /// Maps a collection of items to the intermediate type.
        /// </summary>
        /// <param name="items">The items to map.</param>
        /// <param name="context">The context.</param>
        /// <returns>A list of the mapped items.</returns>
        IList<TIntermediate> MapToManyModels<TSource, TIntermediate>(IEnumerable<TSource> items, object context);

        /// <summary>
        /// Maps a collection of items to the intermediate type.
        /// </summary>
        /// <param name="items">The items to map.</param>
        /// <returns>A list of the mapped items.</returns>
        public IList<TIntermediate> MapToManyModels<TSource, TIntermediate>(IEnumerable<TSource> items) => MapToManyModels<TSource, TIntermediate>(items, null);

        /// <summary>
        /// Maps an item to the intermediate type.
        /// </summary>
        /// <param name="item">The item to map.</param>
        /// <param name="context">The context.</param>
        /// <returns>The item mapped to the given type.</returns>
        TIntermediate MapToModel<TSource, TIntermediate>(TSource item, object context);

        /// <summary>
        /// Maps an item to the intermediate type.
        /// </summary>
        /// <typeparam name="TSource">The type to map from.</typeparam>
        /// <param name="item">The item to map.</param>
        /// <returns>The item mapped to the given type.</returns>
        public TIntermediate MapToModel<TSource, TIntermediate>(TSource item) => MapToModel<TSource, TIntermediate>(item, null);
    }
}
