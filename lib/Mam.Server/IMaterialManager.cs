using System.Collections.Generic;
using Mam.Entity;
using Mam.EntityTransfer.Search;

namespace Mam.Server
{
    public interface IMaterialManager
    {
        /// <summary>
        /// Null when no material has this id.
        /// </summary>
        Material GetMaterial(int id);

        /// <summary>
        /// The direct attachments of a main material.
        /// </summary>
        List<Material> GetMaterialAttachmentList(int id);

        /// <summary>
        /// The main materials that meet the conditions.
        /// </summary>
        ICollection<Material> SearchMaterials(SearchConditionGroup group);
    }

    /// <summary>
    /// What the client reaches of the server.
    /// </summary>
    public interface IServerHandle
    {
        IMaterialManager MaterialManager { get; }

        /// <summary>
        /// "host:port" of the file store server.
        /// </summary>
        string FileStoreServerAddress { get; }
    }
}
