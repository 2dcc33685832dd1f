using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using FenvaVio.Plug.Model.Other;
using System.Diagnostics;

namespace Dashboard
{
	public sealed class WordGroupItem : UserControl, System.Windows.Markup.IComponentConnector
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private WordGroupEntity groupEntity;

		internal TextBlock ListCountText;

		internal TextBlock GroupNameText;

		private bool contentLoaded;

		public WordGroupItem()
		{
			InitializeComponent();
		}

		public void SetGroupEntity(WordGroupEntity entity)
		{
			groupEntity = entity;
		}

		public WordGroupEntity GetGroupEntity()
		{
			return groupEntity;
		}

		public void ShowWordGroup(WordGroupEntity entity)
		{
			SetGroupEntity(entity);
			GroupNameText.Text = GetGroupEntity().GroupName;
			ListCountText.Text = GetGroupEntity().ListWord.Count.ToString();
		}

		[GeneratedCode("PresentationBuildTasks", "4.0.0.0"), DebuggerNonUserCode]
		public void InitializeComponent()
		{
			bool loaded = contentLoaded;
			if (!loaded)
			{
				contentLoaded = true;
				Uri resourceLocator = new Uri(ResourceStrings.Get(-712809940), UriKind.Relative);
				Application.LoadComponent(this, resourceLocator);
			}
		}

		[DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		internal System.Delegate CreateGroupDelegate(Type delegateType, string handler)
		{
			System.Delegate result = Delegate.CreateDelegate(delegateType, this, handler);
			return result;
		}

		[DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Never)]
		void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
			case 1:
				ListCountText = (TextBlock)target;
				return;
			case 2:
				GroupNameText = (TextBlock)target;
				return;
			default:
				contentLoaded = true;
				break;
			}
		}
	}
}
