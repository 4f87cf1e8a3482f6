using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;

namespace DorlaZa.Tests
{
	/// <summary>
	/// Plays the user for the forms under test: answers every modal window that opens while a test runs
	/// (message boxes are closed and their texts kept; the licence dialog is cancelled; a test may answer
	/// other windows itself), and calls the forms' own handlers and fields by name.
	/// </summary>
	public class Ui : IDisposable
	{
		public ArrayList Messages = new ArrayList();
		/// <summary>What a message box answers: Cancel (it is closed) unless a test confirms with OK or Yes.</summary>
		public DialogResult Reply = DialogResult.Cancel;
		Timer timer = new Timer();
		Func<Form, bool> answer;

		/// <summary>answer gets each open form but the message boxes; it returns true when it dealt with it.</summary>
		public Ui(Func<Form, bool> answer = null)
		{
			this.answer = answer;
			timer.Interval = 50;
			timer.Tick += Tick;
			timer.Start();
		}

		void Tick(object sender, EventArgs e)
		{
			ArrayList forms = new ArrayList(Application.OpenForms);
			forms.Reverse();   // the last opened first: a modal child sits on top of its modal parent
			foreach (Form form in forms)
			{
				if (!form.Visible || !form.Modal)
					continue;
				if (form.GetType().FullName == "System.Windows.Forms.MessageBox+MessageBoxForm")
				{
					Messages.Add(Get(form, "msgbox_text"));
					if (Reply == DialogResult.Cancel)
						form.Close();
					else
						form.DialogResult = Reply;
				}
				else if (answer != null && answer(form))
				{
				}
				else if (form is DorlaZa.Server.Partner.Isa.Admin.General.ImportLicense)
				{
					form.DialogResult = DialogResult.Cancel;
				}
				return;
			}
		}

		/// <summary>An answer that takes the licence dialog with OK, as an accepted licence would.</summary>
		public static bool AcceptLicense(Form form)
		{
			if (!(form is DorlaZa.Server.Partner.Isa.Admin.General.ImportLicense))
				return false;
			form.DialogResult = DialogResult.OK;
			return true;
		}

		public string AllMessages
		{
			get { return String.Join("\n", (string[]) Messages.ToArray(typeof(string))); }
		}

		public void Dispose()
		{
			timer.Stop();
			timer.Dispose();
		}

		public static object Call(object target, string method, params object[] args)
		{
			Type type = target as Type ?? target.GetType();
			for (; type != null; type = type.BaseType)
			{
				foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == method && m.GetParameters().Length == args.Length)
					{
						try
						{
							return m.Invoke(target is Type ? null : target, args);
						}
						catch (TargetInvocationException e)
						{
							throw e.InnerException;
						}
					}
				}
			}
			throw new MissingMethodException(target.GetType().Name, method);
		}

		/// <summary>Calls an event handler of the form, as a click would.</summary>
		public static void Click(object target, string handler)
		{
			Call(target, handler, target, EventArgs.Empty);
		}

		static FieldInfo Field(Type type, string name)
		{
			for (; type != null; type = type.BaseType)
			{
				FieldInfo f = type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (f != null)
					return f;
			}
			throw new MissingFieldException(type + "." + name);
		}

		public static object Get(object target, string name)
		{
			return Field(target.GetType(), name).GetValue(target);
		}

		public static T Get<T>(object target, string name)
		{
			return (T) Get(target, name);
		}

		public static void Set(object target, string name, object value)
		{
			Field(target.GetType(), name).SetValue(target, value);
		}
	}

	/// <summary>
	/// An answer for Ui that deals with each window of the given types once, after the Ui's tick: a message box
	/// opened inside the tick would never be closed, since the tick does not run again until it returns.
	/// </summary>
	public class Answers
	{
		Hashtable acts = new Hashtable();
		ArrayList done = new ArrayList();

		public Answers On<T>(Action<T> act) where T : Form
		{
			acts[typeof(T)] = (Action<Form>) (form => act((T) form));
			return this;
		}

		public bool Answer(Form form)
		{
			Action<Form> act = (Action<Form>) acts[form.GetType()];
			if (act == null)
				return false;
			if (!done.Contains(form))
			{
				done.Add(form);
				form.BeginInvoke((Action) (() => act(form)));
			}
			return true;
		}
	}
}
