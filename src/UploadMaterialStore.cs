/*
 * Keeps upload materials keyed by material id, shared by form code and an upload worker. Every
 * public and interface member locks the dictionary itself. When an UploadMaterial method reports a
 * change, the store calls the ItemUpdated callback while that lock is still held. Next returns a
 * Ready attachment of the first Ready material before the material itself, so attachments go
 * first.
 */
namespace MamClient2.UploadPart
{
    using System;
    using System.Collections.Generic;
    
    // 上传文件库
    [Serializable]
    public sealed class UploadMaterialStore : IUploadMaterialProvider
    {
        /// <summary>
        /// 委托：项内容更新
        /// </summary>
        /// <param name="matId"></param>
        public delegate void ItemUpdateDelegate(int matId);

        /// <summary>
        /// Keyed by Mat.Id; this instance is also the lock object, so FindReadyAttachment relies on
        /// its caller already holding the lock.
        /// </summary>
        private Dictionary<int, UploadMaterial> _items = new Dictionary<int, UploadMaterial>();

        /// <summary>
        /// Not serialized, so a deserialized store has no subscriber until ItemUpdated is set
        /// again; until then FireItemUpdateEvent calls nothing.
        /// </summary>
        [NonSerialized]
        private ItemUpdateDelegate _itemUpdated;

        /// <summary>
        /// 属性：项内容更新触发事件
        /// </summary>
        public ItemUpdateDelegate ItemUpdated
        {
            get { return _itemUpdated; }
            set { _itemUpdated = value; }
        }

        /// <summary>
        /// 查找（必须检查是否为null）
        /// </summary>
        /// <param name="matId"></param>
        /// <returns></returns>
        public UploadMaterial Find(int matId)
        {
            lock (_items)
            {
                UploadMaterial item = null;
                _items.TryGetValue(matId, out item);
                return item;
            }
        }

        // 创建对象
        public UploadMaterial Create(Mam.Entity.Material mat)
        {
            lock (_items)
            {
                UploadMaterial item = new UploadMaterial();
                item.Mat = mat;
                // Dictionary.Add throws ArgumentException when this Id is already stored, leaving
                // the existing entry unchanged.
                _items.Add(mat.Id, item);
                return item;
            }
        }

        // 强制删除，不判断状态
        public void ForceRemove(int matId)
        {
            lock (_items)
            {
                if (_items.ContainsKey(matId))
                    _items.Remove(matId);
            }
        }

        // 删除，先检查状态
        public bool Remove(int matId)
        {
            lock (_items)
            {
                UploadMaterial item = null;
                // An id that is not stored counts as removed and returns true; false only means
                // the item exists and CanRemove refused.
                if (!_items.TryGetValue(matId, out item))
                    return true;
                // check state
                if (item.CanRemove)
                {
                    _items.Remove(matId);
                    return true;
                }
                return false;
            }
        }

        // 设置到上传队列
        public void PutIntoQueue(int matId)
        {
            lock (_items)
            {
                UploadMaterial item = null;
                if (_items.TryGetValue(matId, out item))
                {
                    // The callback fires only when the item's PutIntoQueue returns true.
                    if (item.PutIntoQueue())
                        FireItemUpdateEvent(matId);
                }
            }
        }

        // 设置不再需要上传
        public void RemoveFromQueue(int matId)
        {
            lock (_items)
            {
                UploadMaterial item = null;
                if (_items.TryGetValue(matId, out item))
                {
                    if (item.RemoveFromQueue())
                        FireItemUpdateEvent(matId);
                }
            }
        }

        // 查找依附文件
        public List<Mam.Entity.Material> FindAttachments(int matId)
        {
            // Matches on Mat.ParentMatId equal to matId, in dictionary order; the list is empty
            // when nothing matches.
            List<Mam.Entity.Material> attachmentMats = new List<Mam.Entity.Material>();
            lock (_items)
            {
                foreach (UploadMaterial item in _items.Values)
                {
                    if (item.Mat.ParentMatId == matId)
                    {
                        attachmentMats.Add(item.Mat);
                    }
                }
            }
            return attachmentMats;
        }

        // 实现接口 IUploadMaterialProvider

        // find next item to upload
        UploadMaterial IUploadMaterialProvider.Next()
        {
            lock (_items)
            {
                foreach (UploadMaterial item in _items.Values)
                {
                    // Example: with parent 5 Ready and its attachment 9 Ready, 9 is returned; 5 is
                    // returned only once 9 is no longer Ready.
                    if (item.UploadState == UploadState.Ready)
                    {
                        // 先找
                        UploadMaterial att = FindReadyAttachment(item.Mat.Id);
                        if (null != att)
                            return att;
                        return item;
                    }
                }
            }
            return null;
        }

        void IUploadMaterialProvider.Update(int matId, UploadState state, int percent)
        {
            lock (_items)
            {
                // The indexer throws KeyNotFoundException if the id was removed, for example by
                // ForceRemove, while the worker still held the material.
                UploadMaterial item = _items[matId];
                if (item.Update(state, percent))
                {
                    FireItemUpdateEvent(matId);
                }
            }
        }

        void IUploadMaterialProvider.Error(int matId, string errMsg)
        {
            lock (_items)
            {
                UploadMaterial item = _items[matId];
                item.Error(errMsg);
                FireItemUpdateEvent(matId);
            }
        }

        // 查找是否有就绪的依附文件，附件优先
        private UploadMaterial FindReadyAttachment(int matId)
        {
            // Looks one level down only, so a Ready attachment of an attachment is not preferred
            // over that attachment.
            foreach (UploadMaterial item in _items.Values)
            {
                if (item.Mat.ParentMatId == matId && item.UploadState == UploadState.Ready)
                    return item;
            }
            return null;
        }

        private void FireItemUpdateEvent(int matId)
        {
            // The callback runs synchronously on the calling thread with the store lock held; a
            // handler calling back into the store re-enters the lock, which Monitor allows.
            if (null != ItemUpdated)
                ItemUpdated(matId);
        }
    }

}
