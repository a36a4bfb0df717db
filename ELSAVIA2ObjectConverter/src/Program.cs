/*
 * Enables visual styles, then runs the message loop on an STA thread until MainForm closes.
 */
using System;
using System.Windows.Forms;

namespace ELSAVIA2ObjectConverter
{
	static class Program
	{
		[STAThread]
		static void Main( )
		{
			Application.EnableVisualStyles( );
			Application.Run( new MainForm( ) );
		}
	}
}
