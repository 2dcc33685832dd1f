/*
 * Renders one community subject: avatar, nickname, time, text, image, topic, like count, comments
 * and, for SPICE2 or SPICE3 subjects, a LibraryPanel built from the JSON in ResContent.
 * ShowSubject has to run first, because every click handler reads the stored subject through
 * GetSubject. Commenting, liking and reporting each pass an endpoint path, a request object and
 * two callbacks to ApiClient.ze. The JObject callback updates the view; the string callback shows
 * a toast. Left-clicks on the text or image raise ItemSelected to listeners added through
 * AddItemSelectedListener.
 */
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Community;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Views
{
	public sealed partial class SubjectDetailControl : UserControl
	{
		/// <summary>
		/// Holds the bare file name (a GUID plus ".jpg") of the picked image. An empty string means
		/// no image, and SendButton_Click checks for that.
		/// </summary>
		private string selectedImageFile = string.Empty;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private SubjectEntity subject;

		/// <summary>
		/// Raised with this control as its argument.
		/// </summary>
		private event CallBackObject ItemSelected;

		public void SetSubject(SubjectEntity value)
		{
			subject = value;
		}

		public SubjectDetailControl()
		{
			InitializeComponent();
		}

		public SubjectEntity GetSubject()
		{
			return subject;
		}

		public void AddItemSelectedListener(CallBackObject callback)
		{
			ItemSelected += callback;
		}

		public void RemoveItemSelectedListener(CallBackObject callback)
		{
			ItemSelected -= callback;
		}

		public void ShowSubject(SubjectEntity item)
		{
			SetSubject(item);
			// The avatar is requested by file name from the image endpoint under the LocalApiHost
			// app setting.
			string uri = ConfigurationManager.AppSettings["LocalApiHost"] + "/Image/Show?FileName=" + item.UserHeadPic;
			AvatarLoader.ant(this, uri, headPicBorder, StringTable.ut(-712787757));
			nickNameText.Text = item.NickName;
			createTimeText.Text = ResultHasher.awf(item.CreateTime.Value);
			contentText.Text = item.Content;
			// With zero likes, the count text keeps whatever the XAML gives it.
			if (GetSubject().LikeNum > 0)
			{
				likeCountText.Text = "点赞 " + GetSubject().LikeNum + "次";
			}
			if (contentText.Text == string.Empty)
			{
				contentText.Visibility = Visibility.Collapsed;
			}
			if (!string.IsNullOrEmpty(item.ImageFile))
			{
				itemImage.Visibility = Visibility.Visible;
				ExternalLauncher.aim(this, item.ImageFile, itemImage);
			}
			if (!string.IsNullOrEmpty(item.Topic))
			{
				topicText.Visibility = Visibility.Visible;
				topicText.Text = item.Topic;
			}
			if (item.ListComment != null)
			{
				foreach (CommentEntity comment in item.ListComment)
				{
					AddComment(comment);
				}
			}

			// Any non-empty user type shows the moderation icon.
			if (!string.IsNullOrEmpty(AppHost.hhv().hid().userType))
			{
				moderateIcon.Visibility = Visibility.Visible;
			}

			// A malformed ResContent is swallowed here and the panel stays hidden; the SPICE3
			// branch does the same.
			if (item.SubjectType == "SPICE2")
			{
				try
				{
					var json2 = JObject.Parse(item.ResContent);
					var hand = new LibraryPanel();
					hand.Width = 350;
					hand.Height = 350;

					// SPICE2 renders the JSON as a tree, while the SPICE3 branch uses
					// ShowJsonCanvas.
					hand.ShowJsonTree(item.ItemName, json2);

					// The panel is added only after parsing and rendering succeed, so an exception
					// leaves itemPanel unchanged.
					itemPanel.Children.Add(hand);
					itemPanel.Visibility = Visibility.Visible;
				}
				catch
				{
				}
			}
			else if (item.SubjectType == "SPICE3")
			{
				try
				{
					var json3 = JObject.Parse(item.ResContent);
					var ill = new LibraryPanel();
					ill.Width = 350;
					ill.Height = 350;

					ill.ShowJsonCanvas(item.ItemName, json3);

					itemPanel.Children.Add(ill);
					itemPanel.Visibility = Visibility.Visible;
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Builds one comment row with 5-unit top and bottom margins, and makes the comment panel
		/// visible once the first comment arrives.
		/// </summary>
		private void AddComment(CommentEntity comment)
		{
			CommentItemControl commentItem = new CommentItemControl();
			commentItem.Margin = new Thickness(0, 5, 0, 5);
			commentItem.ShowComment(comment);
			commentPanel.Visibility = Visibility.Visible;
			commentPanel.Children.Add(commentItem);
		}

		private void CommentInput_GotFocus(object obj, RoutedEventArgs e)
		{
			// Clears the placeholder on focus so it is never sent as comment text.
			if (commentInput.Text == "来写点什么吧")
			{
				commentInput.Text = string.Empty;
			}
			commentInputPanel.Visibility = Visibility.Visible;
		}

		private void CommentInput_LostFocus(object obj, RoutedEventArgs e)
		{
		}

		private void SendButton_Click(object sender, EventArgs e)
		{
			// A comment is sent only if it has text, an image, or both.
			if (commentInput.Text.Trim() == string.Empty && selectedImageFile == string.Empty)
			{
				return;
			}

			string userId = AppHost.hhv().hid().userId;
			// The request carries the subject id, the trimmed text, the current user id and the
			// picked image file name, which is empty when no image was picked.
			var ccomment = new CommentPostRequest<string, string, string, string>(GetSubject().SubjectId, commentInput.Text.Trim(), userId, selectedImageFile);
			ApiClient.ze(this, "Api/SubjectManagement/AddComment", ccomment, OnCommentAdded, SendCommentCallback);
		}

		private void PickImage_MouseUp(object obj, MouseButtonEventArgs e)
		{
			var ofd = new System.Windows.Forms.OpenFileDialog();
			ofd.Filter = "Image files|*.bmp;*.jpg;*.png;*.gif";
			if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				string str = FileHelper.EnsureDirectory(StringTable.ut(-712775061)) + StringTable.ut(-712775994);
				// A fresh GUID name is used for each pick, always with a ".jpg" suffix whatever
				// the source format.
				string fileName = Guid.NewGuid().ToString() + ".jpg";
				string destFileName = str + fileName;
				File.Copy(ofd.FileName, destFileName);

				try
				{
					// The picked file is recorded and the send icon turns white only when
					// LoadImage succeeds; on failure the earlier selection stays.
					ExternalLauncher.LoadImage(destFileName);
					selectedImageFile = fileName;
					sendIcon.Fill = this.FindResource("WhiteColor") as SolidColorBrush;
				}
				catch
				{
				}
			}
		}

		private void Content_MouseUp(object obj, MouseButtonEventArgs e)
		{
			// Only left-button releases notify listeners, and nothing happens when no listener is
			// attached.
			if (ItemSelected != null && e.ChangedButton == MouseButton.Left)
			{
				ItemSelected(this);
			}
		}

		private void ItemImage_MouseUp(object obj, MouseButtonEventArgs e)
		{
			if (ItemSelected != null && e.ChangedButton == MouseButton.Left)
			{
				ItemSelected(this);
			}
		}

		private void Like_MouseUp(object obj, MouseButtonEventArgs e)
		{
			// A non-null Tag marks the subject as liked in this view; OnLiked sets it, so later
			// clicks send nothing.
			if (likeIcon.Tag != null)
			{
				return;
			}
			var fdes = new LikeRequest<string, string>(GetSubject().SubjectId, AppHost.hhv().hid().userId);
			ApiClient.ze(this, ("Api/SubjectManagement/ModifySubjectIfPraise"), fdes, OnLiked, LikeCallback);
		}

		private void Delete_MouseUp(object obj, MouseButtonEventArgs e)
		{
			var flag = MessageHelper.hkl("AddComment");
			// The delete icon turns white only when hkl returns true, after the two helper calls.
			if (flag)
			{
				PromptHelper.awl("取消分享", "删除该主题" + GetSubject().SubjectId);
				MessageHelper.bqw("subject");
				deleteIcon.Fill = this.FindResource("WhiteColor") as SolidColorBrush;
			}
		}

		private void Report_MouseUp(object obj, MouseButtonEventArgs e)
		{
			var param = new ReportRequest<string>(GetSubject().SubjectId);
			ApiClient.ze(this, "Api/SubjectManagement/ModifySubjectClick", param, OnReported, ReportCallback);
		}

		private void SaveImage_Click(object obj, RoutedEventArgs e)
		{
			ResultHasher.awf(itemImage.Source);
		}

		private void CopyImage_Click(object obj, RoutedEventArgs e)
		{
			ResultHasher.awg(itemImage.Source);
		}

		private void Topic_MouseUp(object obj, MouseButtonEventArgs e)
		{
			// The query uses the subject's ItemName, not the Topic text shown.
			AppHost.hhv().him().QueryWord(GetSubject().ItemName);
		}

		private void OnCommentAdded(JObject json)
		{
			// The current user's nickname and picture are set on the returned comment before it is
			// displayed.
			var comment = json[StringTable.ut(-712817713)].ToObject<CommentEntity>();
			comment.NickName = AppHost.hhv().hid().nickName;
			comment.UserHeadPic = AppHost.hhv().hid().userPic;
			AddComment(comment);

			// Clears the text, the image choice, the send icon colour and the input panel so the
			// next comment starts fresh.
			commentInput.Text = string.Empty;
			selectedImageFile = string.Empty;
			sendIcon.Fill = this.FindResource("BlackColor") as SolidColorBrush;
			commentInputPanel.Visibility = Visibility.Collapsed;
			CommentInput_LostFocus(commentInput, null);
		}

		private void OnLiked(JObject json)
		{
			likeIcon.Fill = this.FindResource("WhiteColor") as SolidColorBrush;
			var item = GetSubject();
			// The count is raised locally, e.g. 3 becomes 4 and shows as "点赞 4次". Setting Tag to
			// an empty string then blocks repeat likes.
			item.LikeNum = item.LikeNum + 1;
			likeCountText.Text = "点赞 " + GetSubject().LikeNum + "次";
			likeIcon.Tag = string.Empty;
		}

		/// <summary>
		/// A successful report removes this control from its parent, which has to be a StackPanel.
		/// </summary>
		private void OnReported(JObject json)
		{
			(this.Parent as StackPanel).Children.Remove(this);
		}

		private void SendCommentCallback(string msg)
		{
			// Shows the message string passed back through ApiClient.ze as a toast; the like and
			// report callbacks below do the same.
			AppHost.hhv().hii().ShowToast(msg, null);
		}

		private void LikeCallback(string msg)
		{
			AppHost.hhv().hii().ShowToast(msg, null);
		}

		private void ReportCallback(string msg)
		{
			AppHost.hhv().hii().ShowToast(msg, null);
		}
	}
}
