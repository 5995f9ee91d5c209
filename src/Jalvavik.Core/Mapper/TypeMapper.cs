using System.Collections.Generic;

namespace Jalvavik.Core.Mapper
{
    /// <summary>
    /// Provides services for mapping objects to and from a given type.
    /// </summary>
    public class TypeMapper : ITypeMapper
    {
        /// <summary>
        /// All three maps are keyed by type full names only, so one case per type pair.
        /// _bidirectionalMap only guards against a second bidirectional case; lookups go through
        /// _toMap and _fromMap.
        /// </summary>
        private readonly IDictionary<string, object> _bidirectionalMap = new Dictionary<string, object>();
        private readonly IDictionary<string, object> _fromMap = new Dictionary<string, object>();
        private readonly IDictionary<string, object> _toMap = new Dictionary<string, object>();

        /// <summary>
        /// Stays null until SetInstance is called, and the static calls throw until then.
        /// </summary>
        private static ITypeMapper _instance;

        /// <summary>
        /// Adds a bidirectional case to the mapper.
        /// </summary>
        /// <typeparam name="TSource">The source type.</typeparam>
        /// <typeparam name="TTarget">The target type.</typeparam>
        /// <typeparam name="TIntermediate">The intermediate type.</typeparam>
        /// <param name="mapper">The mapper instance.</param>
        public void AddBidirectionalCase<TSource, TTarget, TIntermediate>(IBidirectionalMapperCase<TSource, TTarget, TIntermediate> mapper)
        {
            // A bidirectional case also claims the to and from keys. Once Case<int, string,
            // string> is added, a separate to case for int, string throws.
            if (!_bidirectionalMap.TryAdd(GetBidirectionalKey<TSource, TTarget, TIntermediate>(), mapper))
            {
                throw new System.InvalidOperationException($"Mapper already registered for {typeof(TSource)}, {typeof(TTarget)}, {typeof(TIntermediate)}.");
            }
            AddToCase(mapper);
            AddFromCase(mapper);
        }

        /// <summary>
        /// Removes a bidirectional case from the mapper.
        /// </summary>
        /// <typeparam name="TSource">The type to map from.</typeparam>
        /// <typeparam name="TTarget">The type being mapped to.</typeparam>
        /// <typeparam name="TIntermediate">The intermediate type.</typeparam>
        /// <param name="mapper">The mapper instance to remove.</param>
        public void RemoveBidirectionalCase<TSource, TTarget, TIntermediate>(IBidirectionalMapperCase<TSource, TTarget, TIntermediate> mapper)
        {
            // Only the type arguments matter here; the passed instance is never compared with the
            // stored one. A pair that is not registered is skipped without error.
            _bidirectionalMap.Remove(GetBidirectionalKey<TSource, TTarget, TIntermediate>());
            RemoveToCase(mapper);
            RemoveFromCase(mapper);
        }

        /// <summary>
        /// Adds a to case to the mapper.
        /// </summary>
        /// <typeparam name="TSource">The type to map from.</typeparam>
        /// <typeparam name="TIntermediate">The intermediate type.</typeparam>
        /// <param name="mapper">The mapper instance.</param>
        public void AddToCase<TSource, TIntermediate>(IMapperToCase<TSource, TIntermediate> mapper)
        {
            // A different instance for the same pair still throws, because the key ignores the
            // instance.
            if (!_toMap.TryAdd(GetToKey<TSource, TIntermediate>(), mapper))
            {
                throw new System.InvalidOperationException($"Mapper to case already registered for {typeof(TSource)}, {typeof(TIntermediate)}.");
            }
        }

        /// <summary>
        /// Removes a to case from the mapper.
        /// </summary>
        /// <typeparam name="TSource">The type to map from.</typeparam>
        /// <typeparam name="TIntermediate">The intermediate type.</typeparam>
        /// <param name="mapper">The mapper instance to remove.</param>
        public void RemoveToCase<TSource, TIntermediate>(IMapperToCase<TSource, TIntermediate> mapper)
        {
            // Removes whatever is stored under the pair, or nothing if none is.
            _toMap.Remove(GetToKey<TSource, TIntermediate>());
        }

        /// <summary>
        /// Adds a from case to the mapper.
        /// </summary>
        /// <typeparam name="TTarget">The type being mapped to.</typeparam>
        /// <typeparam name="TIntermediate">The intermediate type.</typeparam>
        /// <param name="mapper">The mapper instance.</param>
        public void AddFromCase<TTarget, TIntermediate>(IMapperFromCase<TTarget, TIntermediate> mapper)
        {
            // A from case and a to case over the same types never clash, because they live in
            // separate maps.
            if (!_fromMap.TryAdd(GetFromKey<TTarget, TIntermediate>(), mapper))
            {
                throw new System.InvalidOperationException($"Mapper from case already registered for {typeof(TTarget)}, {typeof(TIntermediate)}.");
            }
        }

        /// <summary>
        /// Removes a from case from the mapper.
        /// </summary>
        /// <typeparam name="TTarget">The type being mapped to.</typeparam>
        /// <typeparam name="TIntermediate">The intermediate type.</typeparam>
        /// <param name="mapper">The mapper instance to remove.</param>
        public void RemoveFromCase<TTarget, TIntermediate>(IMapperFromCase<TTarget, TIntermediate> mapper)
        {
            _fromMap.Remove(GetFromKey<TTarget, TIntermediate>());
        }

        /// <summary>
        /// These mapping members are explicit implementations, so callers need an ITypeMapper
        /// reference to reach them.
        /// </summary>
        TTarget ITypeMapper.MapFromModel<TTarget, TIntermediate>(TIntermediate item, object context)
        {
            if (!_fromMap.TryGetValue(GetFromKey<TTarget, TIntermediate>(), out var mapper))
            {
                throw new System.InvalidOperationException($"No mapper found for {typeof(TTarget)}, {typeof(TIntermediate)}.");
            }
            // The cast holds because AddFromCase stores only IMapperFromCase<TTarget,
            // TIntermediate> under this key.
            return ((IMapperFromCase<TTarget, TIntermediate>)mapper).MapFromModel(item, context);
        }

        TIntermediate ITypeMapper.MapToModel<TSource, TIntermediate>(TSource item, object context)
        {
            if (!_toMap.TryGetValue(GetToKey<TSource, TIntermediate>(), out var mapper))
            {
                throw new System.InvalidOperationException($"No mapper found for {typeof(TSource)}, {typeof(TIntermediate)}.");
            }
            return ((IMapperToCase<TSource, TIntermediate>)mapper).MapToModel(item, context);
        }

        IList<TTarget> ITypeMapper.MapManyFromModels<TTarget, TIntermediate>(IEnumerable<TIntermediate> items, object context)
        {
            // The lookup runs before any item is read, so a missing case throws even for an empty
            // input.
            if (!_fromMap.TryGetValue(GetFromKey<TTarget, TIntermediate>(), out var mapper))
            {
                throw new System.InvalidOperationException($"No mapper found for {typeof(TTarget)}, {typeof(TIntermediate)}.");
            }
            // Each call returns a new list, empty for empty input. The items are read once, in
            // order, and a throwing case ends the call with no partial list returned.
            List<TTarget> results = [];
            var typedMapper = (IMapperFromCase<TTarget, TIntermediate>)mapper;
            foreach (var item in items)
            {
                results.Add(typedMapper.MapFromModel(item, context));
            }
            return results;
        }

        IList<TIntermediate> ITypeMapper.MapToManyModels<TSource, TIntermediate>(IEnumerable<TSource> items, object context)
        {
            if (!_toMap.TryGetValue(GetToKey<TSource, TIntermediate>(), out var mapper))
            {
                throw new System.InvalidOperationException($"No mapper found for {typeof(TSource)}, {typeof(TIntermediate)}.");
            }
            List<TIntermediate> results = [];
            var typedMapper = (IMapperToCase<TSource, TIntermediate>)mapper;
            foreach (var item in items)
            {
                results.Add(typedMapper.MapToModel(item, context));
            }
            return results;
        }

        /// <summary>
        /// For &lt;int, string, string&gt; this gives "System.Int32:System.String:System.String".
        /// </summary>
        private string GetBidirectionalKey<T1, T2, T3>()
        {
            return $"{typeof(T1).FullName}:{typeof(T2).FullName}:{typeof(T3).FullName}";
        }

        private string GetFromKey<T1, T2>()
        {
            // For <long, string> this gives "System.Int64:System.String", the same text as the to
            // key in its own map.
            return typeof(T1).FullName + ":" + typeof(T2).FullName;
        }

        private string GetToKey<T1, T2>()
        {
            return typeof(T1).FullName + ":" + typeof(T2).FullName;
        }

        /// <summary>
        /// Throws until SetInstance has been called.
        /// </summary>
        private static ITypeMapper Instance => _instance ?? throw new System.InvalidOperationException("No mapper instance found use SetInstance()");

        /// <summary>
        /// Each call replaces the previous mapper, so the static calls use whichever was set last.
        /// </summary>
        internal static void SetInstance(ITypeMapper instance)
        {
            _instance = instance;
        }

        /// <summary>
        /// Maps an item from the intermediate type to the given type.
        /// </summary>
        /// <typeparam name="TTarget">The type to map to.</typeparam>
        /// <typeparam name="TIntermediate">The intermediate type.</typeparam>
        /// <param name="item">The item to map.</param>
        /// <param name="context">The context.</param>
        /// <returns>The item mapped to the given type.</returns>
        public static TTarget MapFromModel<TTarget, TIntermediate>(TIntermediate item, object context = null)
        {
            // The context defaults to null and reaches the case unchanged.
            return Instance.MapFromModel<TTarget, TIntermediate>(item, context);
        }

        /// <summary>
        /// Maps an item to the intermediate type.
        /// </summary>
        /// <typeparam name="TSource">The type to map from.</typeparam>
        /// <typeparam name="TIntermediate">The intermediate type.</typeparam>
        /// <param name="item">The item to map.</param>
        /// <param name="context">The context.</param>
        /// <returns>The item mapped to the intermediate type.</returns>
        public static TIntermediate MapToModel<TSource, TIntermediate>(TSource item, object context = null)
        {
            return Instance.MapToModel<TSource, TIntermediate>(item, context);
        }

        /// <summary>
        /// Maps a collection of items from the intermediate type to the given type.
        /// </summary>
        /// <typeparam name="TTarget">The target type to map to.</typeparam>
        /// <typeparam name="TIntermediate">The intermediate type.</typeparam>
        /// <param name="items">The items to map.</param>
        /// <param name="context">The context.</param>
        /// <returns>A list of the mapped items.</returns>
        public static IList<TTarget> MapFromManyModels<TTarget, TIntermediate>(IEnumerable<TIntermediate> items, object context = null)
        {
            // The interface member is named MapManyFromModels, unlike this static call.
            return Instance.MapManyFromModels<TTarget, TIntermediate>(items, context);
        }

        /// <summary>
        /// Maps a collection of items to the intermediate type.
        /// </summary>
        /// <typeparam name="TSource">The type to map from.</typeparam>
        /// <typeparam name="TIntermediate">The intermediate type.</typeparam>
        /// <param name="items">The items to map.</param>
        /// <param name="context">The context.</param>
        /// <returns>A list of the mapped items.</returns>
        public static IList<TIntermediate> MapToManyModels<TSource, TIntermediate>(IEnumerable<TSource> items, object context = null)
        {
            return Instance.MapToManyModels<TSource, TIntermediate>(items, context);
        }
    }
}
