/*
 * Builds equality comparers that judge objects only by a key projected from each one. The static
 * factories exist only to infer generic arguments and forward to the generic class, which runs the
 * projection and hands key equality and hashing to an inner comparer.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

public static class ProjectionEqualityComparer {
    public static ProjectionEqualityComparer<TSource, TKey> Create<TSource, TKey>(Func<TSource, TKey> projection) {
        return new ProjectionEqualityComparer<TSource, TKey>(projection);
    }
    /// <summary>
    /// The unused first argument only lets the compiler infer TSource from a value, such as an
    /// anonymous-type instance.
    /// </summary>
    public static ProjectionEqualityComparer<TSource, TKey> Create<TSource, TKey>(TSource ignored, Func<TSource, TKey> projection) {
        return new ProjectionEqualityComparer<TSource, TKey>(projection);
    }
}

public static class ProjectionEqualityComparer<TSource>
{
    public static ProjectionEqualityComparer<TSource, TKey> Create<TKey>(Func<TSource, TKey> projection)
    {
        return new ProjectionEqualityComparer<TSource, TKey>(projection);
    }
}

public class ProjectionEqualityComparer<TSource, TKey> : IEqualityComparer<TSource>
{
    private readonly Func<TSource, TKey> projection;
    private readonly IEqualityComparer<TKey> comparer;

    public ProjectionEqualityComparer(Func<TSource, TKey> projection) : this(projection, null) {
    }

    public ProjectionEqualityComparer(Func<TSource, TKey> projection, IEqualityComparer<TKey> comparer) {
        if (projection == null) {
            throw new ArgumentNullException("projection");
        }
        // A null comparer falls back to TKey's default equality.
        this.comparer = comparer ?? EqualityComparer<TKey>.Default;
        this.projection = projection;
    }

    public bool Equals(TSource x, TSource y) {
        // Two nulls count as equal and one null as unequal, so the projection never sees null.
        if ((x == null) && (y == null)) {
            return true;
        }
        if ((x == null) || (y == null)) {
            return false;
        }
        return comparer.Equals(projection(x), projection(y));
    }

    public int GetHashCode(TSource obj) {
        if (obj == null) {
            // Unlike Equals, a null object throws here instead of hashing.
            throw new ArgumentNullException("obj");
        }
        return comparer.GetHashCode(projection(obj));
    }
}
