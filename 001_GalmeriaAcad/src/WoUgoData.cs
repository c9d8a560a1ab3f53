/*
 * Value type carrying one UGO catalogue entry: ids, catalogue and scheme paths, description,
 * attribute values, file and symbol names, an optional preview bitmap, complex and modifier flags,
 * a database filter, and stretch behaviour with a default width and height. The single constructor
 * fills every field. Most fields also have setters, while the file name, UGO name and preview stay
 * read-only.
 */
using System.Drawing;
using System.Windows;
using Galmeria.Studio;
using Galmeria.Reflection;

namespace Galmeria.Acad
{
    public struct WoUgoData
    {  
        int ugoTypeId;
        string catalogPath;
        string ugoSchemeName;
        int ugoElemTypeId;
        string ugoElemDesc;
        double[] attrArr;
        string fileName;
        string ugoName;
        bool isPreviewImage;
        Bitmap prevImage;
	    bool isUgoComplex;
	    bool isUgoModifier;
        string dbFilter;
        bool _isStretch;
        double _defH;
        double _defW;
        /// <summary>
        /// The parameters are not in field order; note that defW comes before defH at the end.
        /// </summary>
        public WoUgoData(int ugoTypeId, int ugoElemTypeId, string ugoElemTypeName, string ugoElemDesc, double[] attrArr,
            string fileName, string ugoName, bool isImg, Bitmap Img, bool isComplex, bool isUgoModifier, string catalogPath, string schemeName, string dbFilter, bool isStretch, double defW, double defH)
        {
            this.ugoTypeId = ugoTypeId;
            this.catalogPath = catalogPath;
            this.ugoSchemeName = schemeName;
            this.ugoElemTypeId = ugoElemTypeId;
            this.ugoElemDesc = ugoElemDesc;
            // Only the array reference is stored, so the caller and every copy of this struct
            // share the same values.
            this.attrArr = attrArr;
            this.fileName = fileName;
            this.ugoName = ugoName;
            this.isPreviewImage = isImg;
            // The bitmap is also held by reference, so copies of the struct point at the same
            // Bitmap.
            this.prevImage = Img;
            this.isUgoComplex = isComplex;
            this.isUgoModifier = isUgoModifier;
            this.dbFilter = dbFilter;
            _isStretch = isStretch;
            _defH = defH;
            _defW = defW;
        }
        /// <summary>
        /// Because this is a struct, a value read from a collection or a property is a copy, and
        /// setters change only that copy.
        /// </summary>
        public int UgoTypeId {
            get { return ugoTypeId; } set { ugoTypeId = value; }
        }
        public string UgoCatalogPath {
            get { return catalogPath; } set { catalogPath = value; }
        }
        public string UgoSchemeName {
            get { return ugoSchemeName; } set { ugoSchemeName = value; }
        }
        public int UgoElemTypeId {
            get { return ugoElemTypeId; } set { ugoElemTypeId = value; }
        }
        public string UgoElemDesc {
            get { return ugoElemDesc; } set { ugoElemDesc = value; }
        }
        public double[] AttrArr { get {return attrArr;} set { attrArr = value; } }
        public bool UgoComplex {
            get { return isUgoComplex; } set { isUgoComplex = value; }
        }
        public bool UgoModifier {
            get { return isUgoModifier; } set { isUgoModifier = value; }
        }
        public string DbFilter {
            get { return dbFilter; } set { dbFilter = value; }
        }
        public bool IsStretch { get { return _isStretch; } set { _isStretch = value; } }
        public double DefH { get { return _defH; } set { _defH = value;} }
        public double DefW { get { return _defW; } set { _defW = value; } }
        public string FileName { get { return fileName; } }
        public string UgoName { get { return ugoName; } }
        public bool IsPreviewImage { get { return isPreviewImage; } }
        public Bitmap PreviewImage { get { return prevImage; } }
    }
}
