/*
 * Keeps a grid's BindingSource rows in step with an UploadMaterialStore, adding and removing a
 * material together with its attachments. Add vets an attachment's parent, creates or refreshes
 * rows through AddRow, then pulls in a top-level material's attachments. New entries get their
 * attachments from the server, existing ones from the store. Removal goes through the store first
 * and touches rows only if that succeeds. Store item updates are forwarded by id as
 * MaterialUploadStateUpdated.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Mam;
using Mam.Entity;
using Mam.Server;

namespace MamClient2.UploadPart
{
    internal class UploadRowList
    {
        BindingSource _bindSource;
        UploadMaterialStore _store;
        IMaterialManager _matMgr;

        public event EventHandler<MamEventArgs<Material>> MaterialUpdated;
        public event EventHandler<MamEventArgs<int>> MaterialUploadStateUpdated;
            
        public UploadRowList(UploadMaterialStore store, BindingSource bindSource, IMaterialManager matMgr)
        {
            _store = store;
            _bindSource = bindSource;
            _matMgr = matMgr;
            // Plain assignment rather than +=, so this list replaces any handler the store already
            // had.
            _store.ItemUpdated = new UploadMaterialStore.ItemUpdateDelegate(_store_ItemUpdated);
        }

        void _store_ItemUpdated(int matId)
        {
            if (MaterialUploadStateUpdated != null)
                MaterialUploadStateUpdated(this, new MamEventArgs<int>(matId));
        }

        public void Add(Material mat, bool putIntoQueue)
        {
            // An attachment whose parent is not in the store is accepted only if the server's
            // parent material exists and is Prepared; otherwise nothing is added.
            if (mat.ParentMatId > 0 && _store.Find(mat.ParentMatId) == null)
            {
                Material par = _matMgr.GetMaterial(mat.ParentMatId);
                if (par == null || par.State != MaterialState.Prepared) return;
            }

            AddResult ret = AddRow(mat, putIntoQueue);

            // None means the material was neither stored nor Prepared, so no row was added and its
            // attachments are skipped.
            switch (ret)
            {
                case AddResult.New:
                    // Attachments are expanded only for top-level materials (ParentMatId 0), so an
                    // attachment never pulls in further rows.
                    if (mat.ParentMatId == 0)
                    {
                        foreach (Material att in _matMgr.GetMaterialAttachmentList(mat.Id))
                        {
                            AddRow(att, putIntoQueue);
                        }
                    }
                    break;
                case AddResult.Exist:
                    if (mat.ParentMatId == 0)
                    {
                        foreach (var att in _store.FindAttachments(mat.Id))
                        {
                            AddRow(att, putIntoQueue);
                        }
                    }
                    break;
            }
        }

        public void Refresh(IEnumerable<Material> matList)
        {
            // The grid is cleared but the store keeps its entries, so materials re-added here come
            // back as Exist with their upload state intact.
            _bindSource.Clear();
            foreach (var mat in matList)
            {
                Add(mat, false);
            }
        }

        public void Remove(int matId)
        {
            if (_store.Remove(matId))
            {
                UploadRow matchRow = FindRow(matId);
                if (matchRow != null)
                {
                    _bindSource.Remove(matchRow);
                    if (matchRow.ParentMatId == 0)
                        RemoveAttachments(matchRow);
                }
            }
        }

        public void Remove(UploadRow row)
        {
            if (_store.Remove(row.MatId))
            {
                _bindSource.Remove(row);
                if (row.ParentMatId == 0)
                    RemoveAttachments(row);
            }
        }

        void RemoveAttachments(UploadRow row)
        {
            // Attachments are dropped from the store with ForceRemove, then their rows are
            // collected first and removed afterwards, because the BindingSource list cannot be
            // changed while it is being enumerated.
            foreach (var att in _store.FindAttachments(row.MatId))
            {
                _store.ForceRemove(att.Id);
            }

            List<UploadRow> toRemove = new List<UploadRow>();
            foreach (UploadRow r in _bindSource.List)
            {
                if (r.ParentMatId == row.MatId)
                {
                    toRemove.Add(r);
                }
            }

            foreach (var r in toRemove)
            {
                _bindSource.Remove(r);
            }
        }

        AddResult AddRow(Material mat, bool putIntoQueue)
        {
            AddResult ret = AddResult.None;

            var m = _store.Find(mat.Id);

            if (m != null)
            {
                // An existing entry takes the fresh Material but keeps its upload state; a missing
                // one is created only when the material is Prepared.
                m.Mat = mat;
                ret = AddResult.Exist;
            }
            else if (mat.State == MaterialState.Prepared)
            {
                m = _store.Create(mat);
                ret = AddResult.New;
            }

            if (m != null)
            {
                if (putIntoQueue) m.PutIntoQueue();

                UploadRow row = new UploadRow(m);
                _bindSource.Add(row);

                if (MaterialUpdated != null)
                    MaterialUpdated(this, new MamEventArgs<Material>(mat));
            }

            return ret;
        }

        UploadRow FindRow(int matId)
        {
            foreach (UploadRow row in _bindSource.List)
            {
                if (row.MatId == matId)
                    return row;
            }

            return null;
        }
    }
}
