/*
 * Describes one document type by wrapping the DocType passed to the constructor. FileExt, User,
 * Object and Create all forward to that DocType, so setting User or Object changes the shared
 * DocType itself. IsAutoLoad and IsVisible are stored on this wrapper only. IsVisible starts as
 * true and IsAutoLoad as false, so two wrappers of one DocType can differ on them.
 */
using System;
using System.Windows.Forms;

using Galmeria.Studio.Attributes;
using Galmeria.Studio.Tree;
using Galmeria.Studio.Core;
using Galmeria.Studio.UI.Controls;

namespace Galmeria.Studio.Solution
{
    class DocumentProperty : Item, IItemType
    {
  
        private DocType _docType;
        public DocType DocType { get { return _docType; } }
 
        private bool _isVisible = true;
        public DocumentProperty(DocType docType)
        {
            _docType = docType;
        }
   
        public string[] FileExt
        {
            get
            {
                return _docType.FileExt;
            }
        }
 
        public bool IsAutoLoad
        {
            get;
            set;
        }
   
        /// <summary>
        /// Reading and writing both go straight to the wrapped DocType, so the change shows for
        /// every holder of that DocType.
        /// </summary>
        public bool User
        {
            get
            {
                return _docType.User;
            }
            set
            {
                _docType.User = value;
            }
        }
  
        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                _isVisible = value;
            }
        }

        /// <summary>
        /// The new object comes from the wrapped DocType's own Create, not from the Object type
        /// held here.
        /// </summary>
        public IItemObject Create()
        {
            return _docType.Create();
        }

        public Type Object
        {
            get
            {
                return _docType.Object;
            }
            set
            {
                _docType.Object = value;
            }
        }
    }
}
