// Stand-in for the WebGrease library, which no registry here serves: only the extension that the site calls.
using System;
using System.Collections.Generic;

namespace WebGrease.Css.Extensions
{
    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
            {
                action(item);
            }
        }
    }
}
