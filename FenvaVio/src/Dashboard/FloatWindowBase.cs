/*
 * A tile placed on a Canvas that moves 0.2 pixels left on each call to Move, optionally riding a
 * sine or cosine wave around BaseTop, and that the user can drag with the left mouse button.
 * Pressing, dragging, releasing and hovering call protected virtual hooks that subclasses
 * override. The paused flag makes Move do nothing, and pathFrozen keeps the vertical position
 * fixed. Path mode and opacity come from the app config on Loaded and again in ApplySettings.
 */
// IRollerItem (the type RollerWindow and ReviewPage name the roller items by) is this class.
global using IRollerItem = Dashboard.FloatWindowBase;

namespace Dashboard
{
	using System;
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Windows;
	using System.Windows.Automation;
	using System.Windows.Automation.Peers;
	using System.Windows.Baml2006;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Ink;
	using System.Windows.Input;
	using System.Windows.Markup;
	using System.Windows.Media.Animation;
	using System.Windows.Media.Effects;
	using System.Windows.Media.Media3D;
	using System.Windows.Media.TextFormatting;
	using FenvaVio.Plug;

	/// <summary>
	/// FloatWindowBase
	/// </summary>
	public class FloatWindowBase : UserControl, IRoller
	{

		/// <summary>
		/// Press point relative to the tile; subtracting it during a drag keeps the same spot of
		/// the tile under the cursor.
		/// </summary>
		private double grabOffsetX;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool paused;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool pathFrozen;
		private double grabOffsetY = 0.0;
		/// <summary>
		/// Press point in the parent canvas's coordinates; a release at exactly this point counts
		/// as a click.
		/// </summary>
		private Point pressPoint = default(Point);
		private bool isPressed = false;
		private bool isDragging = false;
		public double BaseLeft = 0.0;
		public double BaseTop = 300.0;
		/// <summary>
		/// Picked once at random from 0 to 9: below 5 the wave uses sine, 5 or more uses cosine.
		/// </summary>
		private int pathVariant = 0;
		/// <summary>
		/// -10000 means Canvas.Left has not been read yet; Move reads the real position on its
		/// first call.
		/// </summary>
		private double currentLeft = -10000.0;
		private int runPathMode = 0;

		public FloatWindowBase()
		{
			MouseLeftButtonDown += OnLeftButtonDown;
			MouseLeftButtonUp += OnLeftButtonUp;
			MouseRightButtonDown += OnRightButtonDown;
			MouseMove += OnDragMove;
			pathVariant = new Random(DateTime.Now.Millisecond).Next(0, 10);
			Loaded += OnLoaded;
		}

		public void SetPaused(bool value)
		{
			paused = value;
		}

		public bool IsPaused()
		{
			return paused;
		}

		protected void SetPathFrozen(bool value)
		{
			pathFrozen = value;
		}

		protected bool IsPathFrozen()
		{
			return pathFrozen;
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			if (!DesignerProperties.GetIsInDesignMode(this))
			{
				runPathMode = AppHost.GetInstance().GetConfig().basic.runPathMode;
				Opacity = AppHost.GetInstance().GetConfig().basic.rollerOpacity;
			}
		}

		private void OnDragMove(object sender, MouseEventArgs e)
		{
			if (isPressed)
			{
				if (!isDragging)
				{
					// The first move after a press starts a drag. Capturing the mouse keeps move
					// events arriving even when the cursor leaves the tile.
					HideRoller();
					isDragging = true;
					CaptureMouse();
				}
				double left = (double)GetValue(Canvas.LeftProperty);
				double top = (double)GetValue(Canvas.TopProperty);
				Point position = e.GetPosition(this);
				// The position is relative to the tile, which moves with the cursor, so adding the
				// difference from the grab offset shifts the tile by the cursor's movement.
				left = left + (position.X - grabOffsetX);
				top = top + (position.Y - grabOffsetY);
				BaseLeft = left;
				BaseTop = top;
				if (pathVariant >= 5)
				{
					// For the cosine wave at distance 0, top is BaseTop + 200. Example: a drop at
					// top 500 gives BaseTop 300, and 300 + 200 = 500, so the tile does not jump.
					BaseTop -= 200.0;
				}
				SetValue(Canvas.LeftProperty, left);
				SetValue(Canvas.TopProperty, top);
				// Keeps Move continuing from where the tile was dropped.
				currentLeft = left;
				OnSizeChanged(left, top);
			}
		}

		protected virtual void OnSizeChanged(double left, double top)
		{
		}

		private void OnRightButtonDown(object sender, MouseButtonEventArgs e)
		{
			Point position = e.GetPosition(Parent as Canvas);
			HandleRollerPress(this, position);
		}

		private void OnLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			isPressed = false;
			isDragging = false;
			ReleaseMouseCapture();
			Point position = e.GetPosition(Parent as Canvas);
			// Only an exact match counts as a click; even a one-pixel difference takes the
			// OnDismissed path.
			if (position.X == pressPoint.X && position.Y == pressPoint.Y)
			{
				OnPointerMoved(this, position);
				e.Handled = true;
			}
			else
			{
				OnDismissed();
			}
		}

		protected virtual void OnDismissed()
		{
		}

		private void OnLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			pressPoint = e.GetPosition(Parent as Canvas);
			grabOffsetX = e.GetPosition(this).X;
			grabOffsetY = e.GetPosition(this).Y;
			isPressed = true;
		}

		protected virtual void HideRoller()
		{
		}

		public void Move()
		{
			if (IsPaused())
			{
				return;
			}
			if (currentLeft == -10000.0)
			{
				currentLeft = (double)GetValue(Canvas.LeftProperty);
			}
			currentLeft -= 0.2;
			// Stays 0 unless the wave path sets it, and that value is what AutoJoinOnResize
			// receives.
			double top = 0.0;
			if (!IsPathFrozen())
			{
				if (runPathMode == 1)
				{
					double distance = BaseLeft - currentLeft;
					if (pathVariant < 5)
					{
						// distance / 3 is taken as degrees and turned into radians, so one full
						// wave spans 1080 pixels of travel, with an amplitude of 200.
						top = Math.Sin(distance / 3.0 * 3.1415926535897931 / 180.0) * 200.0;
						top = BaseTop + top;
					}
					else
					{
						top = Math.Cos(distance / 3.0 * 3.1415926535897931 / 180.0) * 200.0;
						top += BaseTop;
					}
					SetValue(Canvas.TopProperty, top);
				}
			}
			SetValue(Canvas.LeftProperty, currentLeft);
			AutoJoinOnResize(currentLeft, top);
		}

		protected virtual void AutoJoinOnResize(double left, double top)
		{
		}

		public bool IsRollEnd()
		{
			double left = (double)GetValue(Canvas.LeftProperty);
			// True only once the right edge of the tile has passed the canvas's left edge.
			bool outOfView = left + ActualWidth < 0.0;
			bool result;
			if (outOfView)
			{
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		public Point GetLocation()
		{
			Point point = new Point
			{
				X = (double)GetValue(Canvas.LeftProperty),
				Y = (double)GetValue(Canvas.TopProperty)
			};
			return point;
		}

		public virtual void FadeOut(CallBack callback)
		{
			// Pausing first stops Move while the opacity animates from its current value to 0 over
			// one second; the callback runs when the animation completes.
			SetPaused(true);
			DoubleAnimation doubleAnimation = new DoubleAnimation(Opacity, 0.0, TimeSpan.FromSeconds(1.0));
			doubleAnimation.Completed += delegate(object sender, EventArgs e)
			{
				callback();
			};
			BeginAnimation(OpacityProperty, doubleAnimation);
		}

		protected override void OnMouseEnter(MouseEventArgs e)
		{
			base.OnMouseEnter(e);
			// Hovering stops the motion and shows the tile fully opaque; OnMouseLeave restores the
			// configured opacity.
			SetPaused(true);
			Opacity = 1.0;
			OnRollerHovered(this);
		}

		protected override void OnMouseLeave(MouseEventArgs e)
		{
			base.OnMouseLeave(e);
			SetPaused(false);
			Opacity = AppHost.GetInstance().GetConfig().basic.rollerOpacity;
			OnRollerClosed(this);
		}

		public virtual void OnPointerMoved(FloatWindowBase roller, Point position)
		{
		}

		public virtual void HandleRollerPress(FloatWindowBase roller, Point position)
		{
		}

		public virtual void OnRollerActivated(FloatWindowBase roller)
		{
		}

		public virtual void OnRollerHovered(FloatWindowBase roller)
		{
		}

		public virtual void OnRollerClosed(FloatWindowBase roller)
		{
		}

		public virtual void ApplySettings()
		{
			runPathMode = AppHost.GetInstance().GetConfig().basic.runPathMode;
		}
	}
}
