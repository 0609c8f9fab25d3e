using UnityEngine;
using System.Linq;

public static class GameObjectExtensions
{
    /// <summary>
    /// The components of this object that implement T, in component order.
    /// </summary>
    public static T[] GetInterfaces<T>(this GameObject gameObject) where T : class
    {
        return gameObject.GetComponents<Component>().OfType<T>().ToArray();
    }
}
