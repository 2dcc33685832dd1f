/*
 * Dialog for posting a new subject to a community group, made of optional text and at most one
 * image. An image picked from disk or pasted from the clipboard is saved under a GUID .jpg name in
 * the Temp directory, and only that file name is kept. Save_Click sends the group id, current user
 * id, text and image name to /CreateCommunitySubject. OnSubjectCreated turns the reply into a
 * SubjectEntity, fills in the poster's name and picture, and closes with a true result so the
 * caller can read it through GetSubject.
 */
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Community;
using FenvaVio.Plug.Model.Spirit4;
using Newtonsoft.Json.Linq;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shell;
using System.Windows.Media.TextFormatting;
using NAudio.Wave;
using System.Net.Sockets;
using System.IO;
using HtmlAgilityPack;
using Newtonsoft.Json;
using Microsoft.Win32;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Data.SqlTypes;

namespace Views
{
    public sealed partial class GroupEditWindow : DialogWindowBase
    {

        /// <summary>
        /// Holds a bare file name inside the Temp directory, not a full path; it stays null until
        /// an image loads without an exception.
        /// </summary>
        private string _postImgPath;
        /// <summary>
        /// 获取上传的图片文件名
        /// </summary>
        /// <returns></returns>
        public string ImageFileName()
        {
            return this._postImgPath;
        }
        /// <summary>
        /// 设置
        /// </summary>
        /// <returns></returns>
        public void ImageFileName(string path)
        {
            this._postImgPath = path;
        }



        /// <summary>
        /// Read by Save_Click for GroupId; set only by the constructor taking a CommunityGroup.
        /// </summary>
        private CommunityGroup group = null;
        private SubjectEntity _subjectEntity;

        public GroupEditWindow()
        {
            this.InitializeComponent();

        }
        public GroupEditWindow(CommunityGroup cg)
        {
            group = cg;

            this.InitializeComponent();
        }

        public void SetSubject(SubjectEntity entity)
        {
            this._subjectEntity = entity;
        }
        public SubjectEntity GetSubject()
        {
            return this._subjectEntity;
        }

        private void Button_Click(object sender, EventArgs e)
        {
            DialogResult = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Clears the placeholder prompt on focus and switches to black text; real input is left as
        /// it is.
        /// </summary>
        private void NameTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            if (NameTextBox.Text == "请输入文字 或 按Ctrl+V 粘贴图片")
            {
                NameTextBox.Text = string.Empty;
                NameTextBox.Foreground = Brushes.Black;
            }

        }



        /// <summary>
        /// The copy always gets a .jpg name, whatever the source type. If LoadImage throws, the
        /// copy stays on disk but no name is stored and the preview keeps its colour, so Save_Click
        /// treats the post as having no image.
        /// </summary>
        private void addimg(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            dlg.Filter = "图(*.jpg *.png *.bmp)|*.jpg;*.png;*.bmp";
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // 复制到临时目录下
                var tempDir = FileHelper.EnsureDirectory("Temp") + "\\";
                var fileName = Guid.NewGuid().ToString() + ".jpg";
                var savePath = tempDir + fileName;
                // 获取本地上传的文件名 复制到临时文件夹下
                System.IO.File.Copy(dlg.FileName, savePath);
                try
                {
                    // 获取上传的文件名
                    ExternalLauncher.LoadImage(savePath);
                    this.ImageFileName(fileName); // 文件名
                    PreviewFrame.SetSwatchBrush(this.FindResource("AppThemeDarkgreen") as SolidColorBrush);
                }
                catch
                {
                }
            }
        }

        private void Save_Click(object sender, EventArgs e)
        {
            var text = this.NameTextBox.Text.Trim();
            // The placeholder counts as empty, so a post needs real text, an image, or both.
            if (text == "请输入文字 或 按Ctrl+V 粘贴图片")
            {
                text = string.Empty;
            }
            if (text == string.Empty && string.IsNullOrEmpty(this.ImageFileName()))
            {
                Notifier.Show("请输入文字 或 添加一张图片");
                return;
            }
            var requestData = new
            {
                GroupId = group.GroupId, // 圈子ID
                UserId = AppHost.GetInstance().GetCurrentUser().userId,
                MsgText = text, // 输入的文本信息
                SubjectId = string.Empty,
                // 文件名 然后给客户端获取上传文件
                ImageUrl = this.ImageFileName(),
                Region= "(>^ω^<)喵",
                SchoolName=string.Empty,
                SchoolSpan= string.Empty
            };
            // OnSubjectCreated receives the JObject reply, and the message callback shows its text
            // through Notifier.
            this.PostRequest("/CreateCommunitySubject", requestData, this.OnSubjectCreated, msg => Notifier.Show(msg));

        }

        private void PasteImage_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            //粘贴板数据处理
            var image = System.Windows.Clipboard.GetImage(); //在剪贴板中检索BitmapSource

            // Only a bitmap on the clipboard is accepted; anything else shows a prompt and stops.
            if (image == null)
            {//当剪贴板返回的不是图片类型时，将弹出此提示
                Notifier.Show("请先复制一张图片到你的剪贴板然后再操作");
                return;
            }

            // 复制到临时目录下


            var tempDir = FileHelper.EnsureDirectory("Temp") + "\\";
            var fileName = Guid.NewGuid().ToString() + ".jpg";
            var savePath = tempDir + fileName;


            // The clipboard bitmap is given to ListChunker.awf with the Temp path before LoadImage
            // reads that same path.
            ListChunker.awf(image, savePath);
            try
            {
                // 获取上传的文件名
                ExternalLauncher.LoadImage(savePath);
                this.ImageFileName(fileName); // 文件名
                PreviewFrame.SetSwatchBrush(this.FindResource("AppThemeDarkgreen") as SolidColorBrush);
            }
            catch
            {
            }

        }


        /// <summary>
        /// The reply must carry CommunityDynamicMsg. Nickname and head picture come from the
        /// current user, not from the reply.
        /// </summary>
        private void OnSubjectCreated(JObject json)
        {
            SetSubject(json["CommunityDynamicMsg"].ToObject<SubjectEntity>());
            GetSubject().NickName = AppHost.GetInstance().GetCurrentUser().nickName;
            GetSubject().UserHeadPic = AppHost.GetInstance().GetCurrentUser().userPic;
            DialogResult = true;
        }
    }
}
