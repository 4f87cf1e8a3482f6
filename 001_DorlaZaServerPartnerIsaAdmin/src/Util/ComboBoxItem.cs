/*
 * Pairs display text with an arbitrary object and an integer, so a list or combo box that draws
 * items through ToString shows the text while the caller keeps the attached value.
 */
using System;

namespace DorlaZa.Server.Partner.Isa.Admin.Util
{
	public class ComboBoxItem 
	{
		private string text=String.Empty;
		private object tag =null;
		/// <summary>
		/// Stays -1 unless set by the three-argument constructor or the Index setter.
		/// </summary>
		private int index=-1;
		public ComboBoxItem()
		{
		}

		public ComboBoxItem(string text)
		{
			this.text=text;
		}

		public ComboBoxItem(object tag,string text)
		{
			this.text=text;
			this.tag=tag;
		}

		public ComboBoxItem(object tag,int index,string text)
		{
			this.text=text;
			this.tag=tag;
			this.index=index;
		}
		public string Text 
		{
			get{return text;}
			set {this.text=value;}
		}

		public int Index 
		{
			get{return this.index;}
			set{this.index=value;}
		}

		public object Tag 
		{
			get {return tag;}
			set {this.tag=value;}
		}
		public override string ToString()
		{
			return text;
		}
	}
}
