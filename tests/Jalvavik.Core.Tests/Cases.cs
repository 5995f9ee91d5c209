/*
 * Test cases that hand each mapping call, with its context, to delegates given to the primary
 * constructor, so a test builds a bidirectional, to-only or from-only case from lambdas.
 */
using Jalvavik.Core.Mapper;
using System;

namespace Jalvavik.Core.Tests
{
    /// <summary>
    /// Each map call passes its arguments, context included, unchanged to the matching delegate.
    /// </summary>
    internal class Case<TSource, TTarget, TIntermediate>(Func<TSource, object, TIntermediate> to, Func<TIntermediate, object, TTarget> from)
        : IBidirectionalMapperCase<TSource, TTarget, TIntermediate>
    {
        public TIntermediate MapToModel(TSource source, object context) => to(source, context);

        public TTarget MapFromModel(TIntermediate item, object context) => from(item, context);
    }

    internal class ToCase<TSource, TIntermediate>(Func<TSource, object, TIntermediate> to) : IMapperToCase<TSource, TIntermediate>
    {
        public TIntermediate MapToModel(TSource source, object context) => to(source, context);
    }

    internal class FromCase<TTarget, TIntermediate>(Func<TIntermediate, object, TTarget> from) : IMapperFromCase<TTarget, TIntermediate>
    {
        public TTarget MapFromModel(TIntermediate item, object context) => from(item, context);
    }
}
