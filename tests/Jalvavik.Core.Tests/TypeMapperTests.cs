/*
 * Tests a TypeMapper created directly, without dependency injection. They cover mapping single
 * items and collections through a case that formats strings, the error when no case is registered,
 * and adding, rejecting duplicate and removing cases. Each test makes its own mapper, so
 * registrations don't carry over between tests.
 */
using Jalvavik.Core.Mapper;
using System;
using Xunit;

namespace Jalvavik.Core.Tests
{
    /// <summary>
    /// Tests of a TypeMapper used directly.
    /// </summary>
    public class TypeMapperTests
    {
        /// <summary>
        /// Builds a fresh bidirectional case whose output shows the context it received. The to
        /// direction gives "source:context" and the from direction gives "item&lt;context", so a
        /// context that formats as empty leaves nothing after the separator, e.g. 5 gives "5:".
        /// </summary>
        private static Case<int, string, string> TextCase() => new((source, context) => $"{source}:{context}", (item, context) => $"{item}<{context}");

        /// <summary>
        /// One item maps to its model and back, with the context or null reaching the case.
        /// </summary>
        [Fact]
        public void MapsOneItemToModelAndBack()
        {
            var textCase = TextCase();
            ITypeMapper mapper = new TypeMapper();
            mapper.AddBidirectionalCase(textCase);

            Assert.Equal("5:ctx", mapper.MapToModel<int, string>(5, "ctx"));
            Assert.Equal("5:", mapper.MapToModel<int, string>(5));
            Assert.Equal("m<ctx", mapper.MapFromModel<string, string>("m", "ctx"));
            Assert.Equal("m<", mapper.MapFromModel<string, string>("m"));
            // The case interfaces also offer a one-argument call, which reaches the delegate with
            // a context that formats as empty, giving "6:".
            Assert.Equal("6:", ((IMapperToCase<int, string>)textCase).MapToModel(6));
            Assert.Equal("n<", ((IMapperFromCase<string, string>)textCase).MapFromModel("n"));
        }

        /// <summary>
        /// Collections map to a list, in order, each item through its case.
        /// </summary>
        [Fact]
        public void MapsCollectionsInOrder()
        {
            ITypeMapper mapper = new TypeMapper();
            mapper.AddBidirectionalCase(TextCase());

            // Input order is kept and the one context reaches every item: 1, 2, 3 with "c" give
            // "1:c", "2:c", "3:c".
            Assert.Equal(["1:c", "2:c", "3:c"], mapper.MapToManyModels<int, string>([1, 2, 3], "c"));
            Assert.Equal(["1:", "2:"], mapper.MapToManyModels<int, string>([1, 2]));
            // The order "b", "a" is kept in the result, so the list is not sorted.
            Assert.Equal(["b<c", "a<c"], mapper.MapManyFromModels<string, string>(["b", "a"], "c"));
            Assert.Equal(["a<"], mapper.MapManyFromModels<string, string>(["a"]));
        }

        /// <summary>
        /// Each lookup throws when no case maps the pair.
        /// </summary>
        [Fact]
        public void ThrowsWhenNoCaseMapsThePair()
        {
            ITypeMapper mapper = new TypeMapper();

            // An empty mapper has no case for int to string or for string back, so each single and
            // collection call throws InvalidOperationException with this message start.
            Assert.StartsWith("No mapper found for", Assert.Throws<InvalidOperationException>(() => mapper.MapToModel<int, string>(1)).Message);
            Assert.StartsWith("No mapper found for", Assert.Throws<InvalidOperationException>(() => mapper.MapFromModel<string, string>("a")).Message);
            Assert.StartsWith("No mapper found for", Assert.Throws<InvalidOperationException>(() => mapper.MapToManyModels<int, string>([1])).Message);
            Assert.StartsWith("No mapper found for", Assert.Throws<InvalidOperationException>(() => mapper.MapManyFromModels<string, string>(["a"])).Message);
        }

        /// <summary>
        /// A second case for the same types throws, and a removed case no longer maps and can be added again.
        /// </summary>
        [Fact]
        public void AddsAndRemovesCases()
        {
            var textCase = TextCase();
            var toCase = new ToCase<long, string>((source, context) => $"{source}");
            var fromCase = new FromCase<long, string>((item, context) => long.Parse(item));
            ITypeMapper mapper = new TypeMapper();
            mapper.AddBidirectionalCase(textCase);
            mapper.AddToCase(toCase);
            mapper.AddFromCase(fromCase);

            // A new TextCase instance still collides, so duplicates are not judged by instance
            // identity; adding the same to and from instances again also throws.
            Assert.Throws<InvalidOperationException>(() => mapper.AddBidirectionalCase(TextCase()));
            Assert.Throws<InvalidOperationException>(() => mapper.AddToCase(toCase));
            Assert.Throws<InvalidOperationException>(() => mapper.AddFromCase(fromCase));

            // Removing by the registered instances clears both directions of the bidirectional
            // case and each one-way case, so all four lookups below throw.
            mapper.RemoveBidirectionalCase(textCase);
            mapper.RemoveToCase(toCase);
            mapper.RemoveFromCase(fromCase);
            Assert.Throws<InvalidOperationException>(() => mapper.MapToModel<int, string>(1));
            Assert.Throws<InvalidOperationException>(() => mapper.MapFromModel<string, string>("a"));
            Assert.Throws<InvalidOperationException>(() => mapper.MapToModel<long, string>(1));
            Assert.Throws<InvalidOperationException>(() => mapper.MapFromModel<long, string>("1"));

            // Adding again after removal succeeds, and the results show each case maps again, e.g.
            // "7" parses back to 7L.
            mapper.AddBidirectionalCase(textCase);
            mapper.AddToCase(toCase);
            mapper.AddFromCase(fromCase);
            Assert.Equal("1:", mapper.MapToModel<int, string>(1));
            Assert.Equal("a<", mapper.MapFromModel<string, string>("a"));
            Assert.Equal("7", mapper.MapToModel<long, string>(7));
            Assert.Equal(7L, mapper.MapFromModel<long, string>("7"));
        }
    }
}
