/*
 * Shows a word group's name and how many words it holds. ShowWordGroup stores the entity first and
 * then fills both texts from the stored copy, so GetGroupEntity returns exactly the group on
 * screen.
 */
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
	public sealed partial class WordGroupItem : UserControl
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private WordGroupEntity groupEntity;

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
			// The count is the group's word list size at the time of the call and is not refreshed
			// if the list changes later.
			ListCountText.Text = GetGroupEntity().ListWord.Count.ToString();
		}
	}
}
