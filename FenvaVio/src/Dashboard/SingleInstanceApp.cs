#pragma warning disable 1591
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace Dashboard
{
	public sealed partial class SingleInstanceApp : Application
	{
		public SingleInstanceApp()
		{
			base.Startup += HandleStartup;
		}

		private void HandleStartup(object A_0, StartupEventArgs A_1)
		{
			Process[] processesByName = Process.GetProcessesByName(Localizer.ut(-712782107));
			bool flag = processesByName.Length >= 2;
			if (flag)
			{
				MessageBoxHelper.ShowMessage(Localizer.ut(-712782309));
				Application.Current.Shutdown();
			}
			else
			{
				base.DispatcherUnhandledException += OnDispatcherUnhandledException;
				TaskScheduler.UnobservedTaskException += OnUnobservedTaskException;
				AppDomain.CurrentDomain.UnhandledException += OnDomainUnhandledException;
				new MainWindow().Show();
			}
		}

		private void OnDispatcherUnhandledException(object A_0, DispatcherUnhandledExceptionEventArgs A_1)
		{
			try
			{
				A_1.Handled = true;
				ErrorLogger.awp(A_1.Exception.Message + Localizer.ut(-712782818) + A_1.Exception.StackTrace);
			}
			catch (System.Exception)
			{
			}
		}

		private void OnDomainUnhandledException(object A_0, UnhandledExceptionEventArgs A_1)
		{
			StringBuilder stringBuilder = new StringBuilder();
			bool isTerminating = A_1.IsTerminating;
			if (isTerminating)
			{
				stringBuilder.Append(Localizer.ut(-712782276));
			}
			stringBuilder.Append(Localizer.ut(-712782243));
			bool flag = A_1.ExceptionObject is System.Exception;
			if (flag)
			{
				stringBuilder.Append(((System.Exception)A_1.ExceptionObject).Message);
			}
			else
			{
				stringBuilder.Append(A_1.ExceptionObject);
			}
			ErrorLogger.awp(stringBuilder.ToString());
		}

		private void OnUnobservedTaskException(object A_0, UnobservedTaskExceptionEventArgs A_1)
		{
			ErrorLogger.awp(A_1.Exception.Message + Localizer.ut(-712782818) + A_1.Exception.StackTrace);
			A_1.SetObserved();
		}

		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[STAThread]
		[DebuggerNonUserCode]
		public static void Main()
		{
			SingleInstanceApp val = new SingleInstanceApp();
			val.InitializeComponent();
			val.Run();
		}
	}
}
