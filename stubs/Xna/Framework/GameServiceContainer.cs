// Stand-in for XNA 3.1 (Microsoft.Xna.Framework): GameServiceContainer, one provider per type.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework
{
    public class GameServiceContainer : IServiceProvider
    {
        readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public void AddService(Type type, object provider)
        {
            services.Add(type, provider);
        }

        /// <summary>The provider of that type, or null when none was added.</summary>
        public object GetService(Type type)
        {
            object provider;
            services.TryGetValue(type, out provider);
            return provider;
        }
    }
}
