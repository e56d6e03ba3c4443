/*
 * Gives typed access to bitmaps stored in the assembly's resources under the base name
 * torveTec.miriLor.Properties.Resources. One ResourceManager is created on first use and kept in a
 * static field. Each image property asks it for one key, using the culture set through SetCulture,
 * and casts the result to Bitmap. All state is static, so a culture set once applies to every
 * later lookup.
 */
namespace torveTec.miriLor.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class ImageResources
    {
        
        /// <summary>
        /// Created on first access to ResourceManager and reused for every lookup after that.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null until SetCulture is called; with a null culture, ResourceManager uses the current
        /// UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ImageResources()
        {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // ReferenceEquals tests for null without calling any overloaded equality operator.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("torveTec.miriLor.Properties.Resources", typeof(ImageResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
        }
        
        /// <summary>
        /// Affects only lookups made after the call.
        /// </summary>
        internal static void SetCulture(global::System.Globalization.CultureInfo culture)
        {
            resourceCulture = culture;
        }
        
        internal static System.Drawing.Bitmap InfoImage
        {
            get
            {
                // GetObject returns null when no resource has this key, and the property then
                // returns null; a resource of another type makes the cast throw
                // InvalidCastException.
                object obj = ResourceManager.GetObject("Info", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap QuestionImage
        {
            get
            {
                object obj = ResourceManager.GetObject("Question", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SadImage
        {
            get
            {
                object obj = ResourceManager.GetObject("Sad", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap VwrNextImage
        {
            get
            {
                object obj = ResourceManager.GetObject("VwrNext", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap VwrPrevImage
        {
            get
            {
                object obj = ResourceManager.GetObject("VwrPrev", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap VwrZInImage
        {
            get
            {
                object obj = ResourceManager.GetObject("VwrZIn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap VwrZOutImage
        {
            get
            {
                object obj = ResourceManager.GetObject("VwrZOut", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
