using Microsoft.Extensions.DependencyInjection;
using System;

namespace Jalvavik.Core.Mapper.Dependency
{
    /// <summary>
    /// Provides extension methods for injecting the type mapper service.
    /// </summary>
    public static class MapperInjectorExtension
    {
        private static ITypeMapper _typeMapper;

        /// <summary>
        /// Created on first use and then reused by the options, the container and
        /// TypeMapper.SetInstance.
        /// </summary>
        internal static ITypeMapper TypeMapperInstance
        {
            get
            {
                if (_typeMapper == null)
                {
                    _typeMapper = new TypeMapper();
                }
                return _typeMapper;
            }
        }

        /// <summary>
        /// Injects the type mapper service into the service collection.
        /// </summary>
        /// <param name="services">The service collection.</param>
        /// <param name="options">The type mapper options.</param>
        /// <returns>The updated service collection.</returns>
        public static IServiceCollection AddTypeMapper(this IServiceCollection services, Action<TypeMapperOptions> options)
        {
            // A null callback throws before anything is registered.
            if (options == null)
            {
                throw new InvalidOperationException("options");
            }
            TypeMapperOptions typeMapperOptions = new();
            // Cases added in this callback go straight into the shared static mapper, so they are
            // in place before any container resolves ITypeMapper. A second AddTypeMapper call adds
            // to the same mapper.
            options(typeMapperOptions);

            // The factory returns the process-wide instance, so every container and every
            // registration resolves the same mapper.
            services.AddSingleton<ITypeMapper>(x =>
            {
                return TypeMapperInstance;
            });
            TypeMapper.SetInstance(TypeMapperInstance);
            return services;
        }
    }

    /// <summary>
    /// Provides options for configuring the type mapper service.
    /// </summary>
    public class TypeMapperOptions
    {
        /// <summary>
        /// Adds a bidirectional case to the type mapper.
        /// </summary>
        /// <param name="mapper">The bidirectional mapper instance.</param>
        public void AddCase<TSource, TTarget, TIntermediate>
            (IBidirectionalMapperCase<TSource, TTarget, TIntermediate> mapper)
        {
            MapperInjectorExtension.TypeMapperInstance.AddBidirectionalCase(mapper);
        }

        /// <summary>
        /// Adds a to case to the type mapper.
        /// </summary>
        /// <param name="mapper">The to mapper instance.</param>
        public void AddCase<TSource, TIntermediate>(IMapperToCase<TSource, TIntermediate> mapper)
        {
            MapperInjectorExtension.TypeMapperInstance.AddToCase(mapper);
        }

        /// <summary>
        /// Adds a from case to the type mapper.
        /// </summary>
        /// <param name="mapper">The from mapper instance.</param>
        public void AddCase<TTarget, TIntermediate>(IMapperFromCase<TTarget, TIntermediate> mapper)
        {
            MapperInjectorExtension.TypeMapperInstance.AddFromCase(mapper);
        }
    }
}
