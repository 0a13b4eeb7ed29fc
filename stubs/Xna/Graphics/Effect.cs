// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.Graphics): Effect, its parameters, techniques and
// passes, EffectPool and BasicEffect. Parameters and techniques exist once they are named; a
// parameter holds what was set. Begin/End draw nothing; Describe says what a mesh is drawn with.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;

namespace Microsoft.Xna.Framework.Graphics
{
    public class Effect
    {
        internal Effect()
        {
            Parameters = new EffectParameterCollection();
            Techniques = new EffectTechniqueCollection();
            // Asking for the name creates the technique, so CurrentTechnique starts as a one-pass
            // technique called Default; XNA starts with the effect's first compiled technique.
            CurrentTechnique = Techniques["Default"];
        }

        public EffectParameterCollection Parameters { get; private set; }
        public EffectTechniqueCollection Techniques { get; private set; }
        public EffectTechnique CurrentTechnique { get; set; }

        public void Begin()
        {
        }

        public void End()
        {
        }

        /// <summary>The world matrix the effect was given: the parameter World, else matWorld.</summary>
        internal virtual Matrix? GivenWorld()
        {
            return (Parameters.ValueOf("World") ?? Parameters.ValueOf("matWorld")) as Matrix?;
        }

        /// <summary>
        /// ` at x,y,z` (the given world's translation), then ` NAME=VALUE` per texture and number
        /// parameter (an int set on a shader's float reads as that float).
        /// </summary>
        internal string Describe()
        {
            Matrix? world = GivenWorld();
            string text = world == null ? "" : " at " + Number(world.Value.M41) + "," + Number(world.Value.M42) + "," + Number(world.Value.M43);
            foreach (EffectParameter parameter in Parameters.InOrder)
            {
                if (parameter.Value is Texture)
                {
                    text += " " + parameter.Name + "=" + ((Texture)parameter.Value).Name;
                }
                else if (parameter.Value is float || parameter.Value is int)
                {
                    text += " " + parameter.Name + "=" + Number(Convert.ToSingle(parameter.Value));
                }
            }
            return text;
        }

        static string Number(float value)
        {
            return value.ToString("0.00", CultureInfo.InvariantCulture);
        }
    }

    public sealed class EffectParameterCollection
    {
        readonly Dictionary<string, EffectParameter> parameters = new Dictionary<string, EffectParameter>();
        readonly List<EffectParameter> inOrder = new List<EffectParameter>();

        internal EffectParameterCollection()
        {
        }

        public EffectParameter this[string name]
        {
            get
            {
                EffectParameter parameter;
                if (!parameters.TryGetValue(name, out parameter))
                {
                    // Any name gives a parameter, made and remembered on first use, where XNA
                    // returns null for a name the effect does not declare.
                    parameter = new EffectParameter(name);
                    parameters.Add(name, parameter);
                    inOrder.Add(parameter);
                }
                return parameter;
            }
        }

        /// <summary>What the named parameter holds, null while unset; naming none.</summary>
        internal object ValueOf(string name)
        {
            EffectParameter parameter;
            return parameters.TryGetValue(name, out parameter) ? parameter.Value : null;
        }

        /// <summary>The parameters in the order they were first named.</summary>
        internal IEnumerable<EffectParameter> InOrder { get { return inOrder; } }
    }

    public sealed class EffectParameter
    {
        object value;

        /// <summary>What was set last, null while unset.</summary>
        internal object Value { get { return value; } }

        internal EffectParameter(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public void SetValue(bool value) { this.value = value; }
        public void SetValue(int value) { this.value = value; }
        public void SetValue(float value) { this.value = value; }
        public void SetValue(Vector3 value) { this.value = value; }
        public void SetValue(Vector4 value) { this.value = value; }
        public void SetValue(Matrix value) { this.value = value; }
        public void SetValue(Matrix[] value) { this.value = value.Clone(); }
        public void SetValue(Texture value) { this.value = value; }

        // Reading back a scalar (0 / false while unset), as XNA's GetValue* do.
        public bool GetValueBoolean() { return Convert.ToBoolean(value); }
        public int GetValueInt32() { return Convert.ToInt32(value); }
        public float GetValueSingle() { return Convert.ToSingle(value); }
    }

    public sealed class EffectTechniqueCollection
    {
        readonly Dictionary<string, EffectTechnique> techniques = new Dictionary<string, EffectTechnique>();

        internal EffectTechniqueCollection()
        {
        }

        public EffectTechnique this[string name]
        {
            get
            {
                EffectTechnique technique;
                if (!techniques.TryGetValue(name, out technique))
                {
                    // An unknown name makes a new one-pass technique here; XNA returns null.
                    technique = new EffectTechnique(name);
                    techniques.Add(name, technique);
                }
                return technique;
            }
        }
    }

    /// <summary>A technique has one pass.</summary>
    public sealed class EffectTechnique
    {
        internal EffectTechnique(string name)
        {
            Name = name;
            Passes = new EffectPassCollection(new List<EffectPass> { new EffectPass() });
        }

        public string Name { get; private set; }
        public EffectPassCollection Passes { get; private set; }
    }

    public sealed class EffectPassCollection : ReadOnlyCollection<EffectPass>
    {
        internal EffectPassCollection(IList<EffectPass> passes)
            : base(passes)
        {
        }
    }

    public sealed class EffectPass
    {
        internal EffectPass()
        {
        }

        public void Begin()
        {
        }

        public void End()
        {
        }
    }

    public sealed class EffectPool
    {
    }

    public class BasicEffect : Effect
    {
        /// <summary>
        /// Both arguments are ignored, so a null device is accepted here, while XNA throws
        /// ArgumentNullException for it.
        /// </summary>
        public BasicEffect(GraphicsDevice device, EffectPool effectPool)
        {
        }

        Matrix? givenWorld;

        public Matrix World
        {
            get { return givenWorld ?? Matrix.Identity; }
            set { givenWorld = value; }
        }
        public Matrix View { get; set; } = Matrix.Identity;
        public Matrix Projection { get; set; } = Matrix.Identity;
        public Vector3 DiffuseColor { get; set; } = new Vector3(1f, 1f, 1f);
        public bool VertexColorEnabled { get; set; }
        public bool LightingEnabled { get; set; }
        public bool PreferPerPixelLighting { get; set; }

        public void EnableDefaultLighting()
        {
            // Only the flag is set; XNA's version also sets up its three default directional
            // lights and their colours.
            LightingEnabled = true;
        }

        internal override Matrix? GivenWorld()
        {
            return givenWorld ?? base.GivenWorld();
        }
    }
}
