using System;

namespace Mam.Entity
{
    [Serializable]
    public class Material
    {
        public int Id { get; set; }

        /// <summary>
        /// 0 for a main material; an attachment names its main material.
        /// </summary>
        public int ParentMatId { get; set; }

        public string Name { get; set; }

        public MaterialType Type { get; set; }

        public MaterialState State { get; set; }

        public string SourceFile { get; set; }

        public long Size { get; set; }
    }

    public enum MaterialState
    {
        Prepared = 0,
        /// <summary>
        /// The file store server has the source file.
        /// </summary>
        Stored = 1,
        Deleted = 2,
    }

    /// <summary>
    /// The value is the index of the type's image in the material lists.
    /// </summary>
    public enum MaterialType
    {
        Document = 0,
        Video = 1,
        Audio = 2,
        Picture = 3,
    }
}
