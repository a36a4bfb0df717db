using System;
using System.Linq;
using System.Windows.Forms;
using ValmeTix;
using ValmeTix.Forms.Editors.Text;
using LORDEZO.Core.Resources;

namespace LORDEZO.Core.CodeCompletion
{
    /// <summary>
    /// Helper class for autocompletion and autocorrection image lists
    /// </summary>
    public static class PxCodeCompletionImageListFactory
    {
        #region Fields and Constants

        /// <summary>
        /// Method code completion image key
        /// </summary>
        public const string MethodImage = "Method";
        /// <summary>
        /// Property code completion image key
        /// </summary>
        public const string PropertyImage = "Property";
        /// <summary>
        /// Event code comletion image key
        /// </summary>
        public const string EventImage = "Event";
        /// <summary>
        /// Keyword code completion image key
        /// </summary>
        public const string KeywordImage = "Keyword";
        /// <summary>
        /// Variable code completion image key
        /// </summary>
        public const string VariableImage = "Variable";
        /// <summary>
        /// Bit variable code completion image key
        /// </summary>
        public const string BitImage = "Bit";
        /// <summary>
        /// Define variable code completion image key
        /// </summary>
        public const string DefineImage = "Define";
        /// <summary>
        /// Static variable code completion image key
        /// </summary>
        public const string StaticImage = "Static";
        /// <summary>
        /// Fixed variable code completion image key
        /// </summary>
        public const string FixedImage = "Fixed";
        /// <summary>
        /// Structure code completion image key
        /// </summary>
        public const string StructureImage = "Structure";
        /// <summary>
        /// Delegate code completion image key
        /// </summary>
        public const string DelegateImage = "Delegate";
        /// <summary>
        /// User template code completion image key
        /// </summary>
        public const string SnippetImage = "Snippet";
        /// <summary>
        /// Object code completion image key
        /// </summary>
        public const string ObjectImage = "Object";
        /// <summary>
        /// VCB value variable image key
        /// </summary>
        public const string VCBImage = "VCB";
        /// <summary>
        /// Project condition name image key
        /// </summary>
        public const string PrjConditionImage = "Condition";

        #endregion

        #region Methods

        /// <summary>
        /// Fills an empty image list with all autocompletion icons.
        /// </summary>
        /// <param name="imgList">The image list to fill</param>
        public static void FillCompletionImageList(ImageList imgList)
        {
            // Returning early keeps the keys unique, so a list shared by several editors is filled
            // only once and its indexes stay stable.
            if (imgList.Images.Count > 0)
                return; //already filled

            // The order of these additions fixes each icon's index, because ImageList indexes
            // follow insertion order. Method is 0, Property is 1, and so on up to
            // PrjConditionImage at 14.
            imgList.Images.Add(MethodImage, CodeCompletionIcons.method);
            imgList.Images.Add(PropertyImage, CodeCompletionIcons.property);
            imgList.Images.Add(EventImage, CodeCompletionIcons._event);
            imgList.Images.Add(KeywordImage, CodeCompletionIcons.keyword);
            imgList.Images.Add(VariableImage, CodeCompletionIcons.variable);
            imgList.Images.Add(BitImage, CodeCompletionIcons.bit_var);
            imgList.Images.Add(DefineImage, CodeCompletionIcons.define);
            imgList.Images.Add(StaticImage, CodeCompletionIcons.static_var);
            imgList.Images.Add(FixedImage, CodeCompletionIcons.fixed_var);
            imgList.Images.Add(StructureImage, CodeCompletionIcons.structure);
            imgList.Images.Add(DelegateImage, CodeCompletionIcons._delegate);
            imgList.Images.Add(SnippetImage, CodeCompletionIcons.snippet);
            imgList.Images.Add(ObjectImage, CodeCompletionIcons._object);
            imgList.Images.Add(VCBImage, CodeCompletionIcons.vcb_var);
            imgList.Images.Add(PrjConditionImage, CodeCompletionIcons.prj_condition);
        }

        /// <summary>
        /// Gets the image index from a key string
        /// </summary>
        /// <param name="list">The image list</param>
        /// <param name="key">The key to search</param>
        /// <returns>The index of the key in the list</returns>
        public static int ImageIndexFromKey(ImageList list, string key)
        {
            // A key that is missing gives -1, which the caller can pass to show no icon.
            if (!list.Images.ContainsKey(key))
                return -1;

            return list.Images.IndexOfKey(key);
        }

        #endregion
    }
}
