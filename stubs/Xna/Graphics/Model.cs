// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.Graphics): Model, its bones, meshes and mesh parts
// and their collections. A placeholder model has one root bone and the meshes its file names, each
// with one part drawn by a BasicEffect; drawing a mesh tells the screen what it was drawn with.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Microsoft.Xna.Framework.Graphics
{
    public sealed class Model
    {
        /// <summary>Bones are listed parents first.</summary>
        internal Model(IList<ModelBone> bones, IList<ModelMesh> meshes)
        {
            Bones = new ModelBoneCollection(bones);
            Meshes = new ModelMeshCollection(meshes);
        }

        public ModelBoneCollection Bones { get; private set; }
        public ModelMeshCollection Meshes { get; private set; }
        public ModelBone Root { get { return Bones[0]; } }
        public object Tag { get; set; }

        /// <summary>Each bone's transform times its parent's absolute transform.</summary>
        public void CopyAbsoluteBoneTransformsTo(Matrix[] destinationBoneTransforms)
        {
            foreach (ModelBone bone in Bones)
            {
                destinationBoneTransforms[bone.Index] = bone.Parent == null
                    ? bone.Transform
                    : bone.Transform * destinationBoneTransforms[bone.Parent.Index];
            }
        }
    }

    public sealed class ModelBone
    {
        internal ModelBone(string name, int index, ModelBone parent, Matrix transform)
        {
            Name = name;
            Index = index;
            Parent = parent;
            Transform = transform;
        }

        public string Name { get; private set; }
        public int Index { get; private set; }
        public ModelBone Parent { get; private set; }
        public Matrix Transform { get; set; }
    }

    public sealed class ModelMesh
    {
        readonly string modelName;

        internal ModelMesh(string modelName, string name)
        {
            this.modelName = modelName;
            Name = name;
            MeshParts = new ModelMeshPartCollection(new[] { new ModelMeshPart { Effect = new BasicEffect(null, null) } });
        }

        public string Name { get; private set; }
        public ModelMeshPartCollection MeshParts { get; private set; }

        /// <summary>The effects its parts draw with, each once.</summary>
        public ModelEffectCollection Effects
        {
            get { return new ModelEffectCollection(MeshParts.Select(part => part.Effect).Distinct().ToList()); }
        }

        /// <summary>The screen gets `mesh MODEL NAME`, then what each of its effects holds now.</summary>
        public void Draw()
        {
            Screen.DrewMesh("mesh " + modelName + " " + Name + string.Concat(Effects.Select(effect => effect.Describe())));
        }
    }

    public sealed class ModelMeshPart
    {
        internal ModelMeshPart()
        {
        }

        public Effect Effect { get; set; }
    }

    public sealed class ModelBoneCollection : ReadOnlyCollection<ModelBone>
    {
        internal ModelBoneCollection(IList<ModelBone> bones) : base(bones) { }
    }

    public sealed class ModelMeshCollection : ReadOnlyCollection<ModelMesh>
    {
        internal ModelMeshCollection(IList<ModelMesh> meshes) : base(meshes) { }
    }

    public sealed class ModelMeshPartCollection : ReadOnlyCollection<ModelMeshPart>
    {
        internal ModelMeshPartCollection(IList<ModelMeshPart> parts) : base(parts) { }
    }

    public sealed class ModelEffectCollection : ReadOnlyCollection<Effect>
    {
        internal ModelEffectCollection(IList<Effect> effects) : base(effects) { }
    }
}
