using Jalvavik.Core.Mapper;
using Jalvavik.Core.Mapper.Dependency;
using Microsoft.Extensions.DependencyInjection;
using System;
using Xunit;

namespace Jalvavik.Core.Tests
{
    /// <summary>
    /// Tests of AddTypeMapper and the static TypeMapper calls. AddTypeMapper fills one process-wide mapper,
    /// so these tests stay in this one class and each uses case types of its own.
    /// </summary>
    public class MapperInjectorExtensionTests
    {
        /// <summary>
        /// AddTypeMapper registers a singleton ITypeMapper holding the cases of each kind.
        /// </summary>
        [Fact]
        public void AddTypeMapperRegistersSingletonWithCases()
        {
            // One case of each kind, to show AddCase takes all three.
            var services = new ServiceCollection().AddTypeMapper(o =>
            {
                o.AddCase(new Case<int, long, string>((source, context) => $"{source}", (item, context) => long.Parse(item)));
                o.AddCase(new ToCase<byte, string>((source, context) => $"b{source}"));
                o.AddCase(new FromCase<short, string>((item, context) => short.Parse(item)));
            });
            var provider = services.BuildServiceProvider();
            var mapper = provider.GetRequiredService<ITypeMapper>();

            // AddTypeMapper adds exactly one service descriptor, and its lifetime is singleton.
            Assert.Equal(ServiceLifetime.Singleton, Assert.Single(services).Lifetime);
            Assert.Same(mapper, provider.GetRequiredService<ITypeMapper>());
            Assert.Equal("1", mapper.MapToModel<int, string>(1));
            Assert.Equal(2L, mapper.MapFromModel<long, string>("2"));
            Assert.Equal("b3", mapper.MapToModel<byte, string>(3));
            Assert.Equal((short)4, mapper.MapFromModel<short, string>("4"));
        }

        /// <summary>
        /// The static TypeMapper calls map through the mapper that AddTypeMapper set.
        /// </summary>
        [Fact]
        public void StaticCallsMapThroughTheInjectedMapper()
        {
            // The provider is never built, yet the static calls work, so AddTypeMapper sets the
            // instance itself. The uint and ulong types keep this case apart from other tests.
            new ServiceCollection().AddTypeMapper(o =>
                o.AddCase(new Case<uint, ulong, string>((source, context) => $"{source}{context}", (item, context) => ulong.Parse(item) + (ulong)(context ?? 0UL))));

            // Appending the context "x" to 1 gives "1x".
            Assert.Equal("1x", TypeMapper.MapToModel<uint, string>(1, "x"));
            // The context 1 is added to the parsed 2, giving 3.
            Assert.Equal(3UL, TypeMapper.MapFromModel<ulong, string>("2", 1UL));
            // A null context adds nothing to the text, and in the back direction it counts as 0.
            Assert.Equal(["1", "2"], TypeMapper.MapToManyModels<uint, string>([1, 2]));
            Assert.Equal([2UL, 1UL], TypeMapper.MapFromManyModels<ulong, string>(["2", "1"]));
        }

        /// <summary>
        /// Null options throw.
        /// </summary>
        [Fact]
        public void AddTypeMapperThrowsOnNullOptions()
        {
            // Null options throw InvalidOperationException, not ArgumentNullException.
            Assert.Throws<InvalidOperationException>(() => new ServiceCollection().AddTypeMapper(null));
        }
    }
}
