/*
 * Sorts a LINQ query by a property chosen at run time, given as a PropertyInfo, optionally
 * followed by one nested property of it. Both public methods pass only the direction to Order,
 * which builds the key lambda as an expression tree and hands the sort to the query's own
 * provider.
 */
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Lorvitor.SystemUtilities.Extensions {
    public static class IQueryableExtensions {

        public static IQueryable<T> OrderBy<T>(this IQueryable<T> source, PropertyInfo property, PropertyInfo subProperty = null) {
            return Order(source, true, property, subProperty);
        }

        public static IQueryable<T> OrderByDescending<T>(this IQueryable<T> source, PropertyInfo property, PropertyInfo subProperty = null) {
            return Order(source, false, property, subProperty);
        }

        private static IQueryable<T> Order<T>(IQueryable<T> source, bool sortAscending, PropertyInfo property, PropertyInfo subProperty = null) {
            var type = typeof(T);

            var parameter = Expression.Parameter(type, "p");
            var propertyAccess = Expression.MakeMemberAccess(parameter, property);
            // This builds p => p.property, or p => p.property.subProperty when a subProperty is
            // given, so subProperty must be a member of property's type.
            var orderByProperty = Expression.Lambda(subProperty == null ? propertyAccess : Expression.MakeMemberAccess(propertyAccess, subProperty), parameter);

            var orderByDataType = subProperty == null ? property.PropertyType : subProperty.PropertyType;
            // The generic arguments must be T and the key's type or no Queryable method matches,
            // and Quote keeps the lambda as an expression tree for the provider to translate.
            var resultExpression = Expression.Call(typeof(Queryable), sortAscending ? "OrderBy" : "OrderByDescending",
                                                   new[] { type, orderByDataType }, source.Expression, Expression.Quote(orderByProperty));

            return source.Provider.CreateQuery<T>(resultExpression);
        }
    }
}
