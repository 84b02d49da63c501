using System;
using System.ComponentModel;
using System.Windows.Forms;
using Xunit;

namespace MyFinder.Tests
{
    /// <summary>
    /// The forms' .resx read as their InitializeComponent reads them: each image list holds as many
    /// images as the designer names with SetKeyName.
    /// </summary>
    public class ResourcesTests
    {
        [Theory]
        [InlineData(typeof(FMain), "imgList_Menu", 32)]
        [InlineData(typeof(FMain), "imgList_Onglet", 9)]
        [InlineData(typeof(FCopy), "imageList1", 5)]
        [InlineData(typeof(FFavorisTab), "imageList1", 4)]
        [InlineData(typeof(FEditTag), "imCadenas", 2)]
        [InlineData(typeof(FTagEdit), "imButton", 2)]
        public void ImageStream_HoldsEveryNamedImage(Type form, string list, int count)
        {
            ComponentResourceManager resources = new ComponentResourceManager(form);
            using (ImageList il = new ImageList())
            {
                il.ImageStream = (ImageListStreamer)resources.GetObject(list + ".ImageStream");
                il.Images.SetKeyName(count - 1, "last");

                Assert.Equal(count, il.Images.Count);
                Assert.True(il.Images.ContainsKey("last"));
            }
        }
    }
}
