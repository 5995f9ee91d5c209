using Jalvavik.Core.Mapper;
using Jalvavik.Core.Mapper.Dependency;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Linq;

namespace Jalvavik.Core.Example
{
    /// <summary>
    /// A person, the type mapped from and to.
    /// </summary>
    /// <param name="Name">The person's name.</param>
    public record Person(string Name);

    /// <summary>
    /// The model a person maps to.
    /// </summary>
    /// <param name="Name">The person's name.</param>
    /// <param name="Letters">The number of letters in the name.</param>
    public record PersonModel(string Name, int Letters);

    /// <summary>
    /// Maps a person to its model and back.
    /// </summary>
    public class PersonCase : IBidirectionalMapperCase<Person, Person, PersonModel>
    {
        /// <inheritdoc/>
        public PersonModel MapToModel(Person source, object context) => new(source.Name, source.Name.Length);

        /// <inheritdoc/>
        public Person MapFromModel(PersonModel item, object context) => new(item.Name);
    }

    /// <summary>
    /// Maps the names given on the command line to models and back.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Runs the example.
        /// </summary>
        /// <param name="args">The names to map.</param>
        public static void Main(string[] args)
        {
            // With no names args[0] below would be out of range, so print the usage line and stop.
            if (args.Length == 0)
            {
                Console.WriteLine("Usage: dotnet run --project examples/Jalvavik.Core.Example -- NAME [NAME ...]");
                return;
            }
            // AddTypeMapper also sets the process-wide mapper, which the static TypeMapper calls
            // below rely on.
            var mapper = new ServiceCollection()
                .AddTypeMapper(o => o.AddCase(new PersonCase()))
                .BuildServiceProvider()
                .GetRequiredService<ITypeMapper>();

            // For "Ann" this gives PersonModel { Name = Ann, Letters = 3 }, and mapping back gives
            // Person { Name = Ann }.
            var model = mapper.MapToModel<Person, PersonModel>(new Person(args[0]));
            Console.WriteLine($"ITypeMapper: {model} -> {mapper.MapFromModel<Person, PersonModel>(model)}");

            // Both list calls keep input order, so models[i] and people[i] come from the same
            // name.
            var models = TypeMapper.MapToManyModels<Person, PersonModel>(args.Select(name => new Person(name)));
            var people = TypeMapper.MapFromManyModels<Person, PersonModel>(models);
            for (int i = 0; i < models.Count; i++)
            {
                Console.WriteLine($"TypeMapper: {models[i]} -> {people[i]}");
            }
        }
    }
}
