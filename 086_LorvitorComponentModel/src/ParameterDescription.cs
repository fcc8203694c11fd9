/*
 * Plain data holder describing a parameter by id, method Guid, name, category, description, alias
 * and argument text. It is filled either through the full constructor or through setters after the
 * parameterless one.
 */
using System;

namespace Lorvitor.ComponentModel
{
    public class ParameterDescription
    {
        /// <summary>
        /// Leaves every property at its default: 0, Guid.Empty, null strings and false.
        /// </summary>
        public ParameterDescription() { }

        public ParameterDescription(int id, Guid methodId, string name, string category, string description,
            string alias, string arguments, bool isReadOnly = false)
        {
            Id = id;
            MethodId = methodId;
            Name = name;
            Category = category;
            Description = description;
            Alias = alias;
            Arguments = arguments;
            IsReadOnly = isReadOnly;
        }
        public int Id { get; set; }
        public Guid MethodId { get; set; }
        public string Name { get; set; }
        public string Category { get; set; }
        public string Description { get; set; }
        public string Alias { get; set; }
        public string Arguments { get; set; }
        public bool IsReadOnly { get; set; }
    }
}
