/*
 * Places a coordinate tag in the active view: a leader note pointing from one picked point to a
 * second, plus two text notes showing a coordinate pair, with all three grouped together. Before
 * the modeless dialog opens, DimDate receives the system font list and the arrow type names. The
 * dialog then supplies the label style, precision, text and arrow types and optional angles. Each
 * loop pass runs three transactions in order: one around the two picks, one creating and placing
 * the notes, and one grouping them.
 */
using System;
using System.Collections.Generic;

using Autodesk. Revit. DB;
using Autodesk. Revit. UI;
using Autodesk. Revit. ApplicationServices;
using Autodesk. Revit. Attributes;

using Assist;
using HYTools;

using System. Diagnostics ;
using System. Runtime. InteropServices ;

namespace CydaRio. DimensionModule
{
	[ Transaction( TransactionMode. Manual )]
	[ Regeneration( RegenerationOption. Manual )]
	[ Journaling( JournalingMode. UsingCommandData)]
	public class CmdCoordinateDim : HYCommandManual
	{
		/// <summary>
		/// Static, so the Revit window handle is found once and reused by every later run of the
		/// command.
		/// </summary>
		public static WindowHandle _hWndRevit ;

		[ DllImport( "user32.dll" , EntryPoint = "SendMessageA" )]
		public static extern int SendMessage( IntPtr hwnd , int wMsg , IntPtr wParam , IntPtr lParam ) ;
		protected override Autodesk. Revit. UI. Result HYExcute(ExternalCommandData commandData, ref string message , ElementSet elements)
		{
			// Takes the main window of the first process named "Revit"; if none is found the
			// handle stays null.
			if ( null == _hWndRevit )
			{
				Process [] procs = Process. GetProcessesByName ( "Revit" ) ; 
				if ( 0 < procs. Length )
				{
					IntPtr hWndRevit = procs [0]. MainWindowHandle ;
					_hWndRevit = new WindowHandle ( hWndRevit ) ;
				}
			}
			UIApplication uiApp = commandData. Application ; 
			UIDocument uiDoc = uiApp. ActiveUIDocument ; 
			Document doc = uiDoc. Document ; 
			View view = doc. ActiveView ; 
			DimDate. FontFamily = AssistFunc. GetSystemFontTypeStringArray (doc); 
			FilteredElementCollector collector = new FilteredElementCollector ( doc ) ; 
			// Every element type in the document is scanned; only those whose family name matches
			// the arrow family string are offered as arrow choices.
			IList < Element > elementTypes = collector. OfClass ( typeof ( ElementType ) ). ToElements () ;
			List< string > lstArrowType = new List < string >(); 
			foreach ( ElementType item in elementTypes )
			{
				if ( item. get_Parameter ( BuiltInParameter. SYMBOL_FAMILY_NAME_PARAM ). AsString () == "箭头" )
				{
					lstArrowType. Add ( item. Name ) ;
				}
			}
			DimDate. ArrowType = lstArrowType ; 
			DlgCoordinateDim dlg = new DlgCoordinateDim ();
			// The dialog is modeless and owned by the Revit window, so picking continues while it
			// stays open.
			dlg. Show ( _hWndRevit );
			int WM_SETFOCUS = 0x0007;
			IntPtr _WParam = new IntPtr(0);
			IntPtr _LParam = new IntPtr(0);
			// Focus is sent back to the Revit window so the point picks go to the view rather than
			// to the dialog.
			SendMessage( _hWndRevit. Handle , WM_SETFOCUS , _WParam , _LParam ) ; 
			XYZ startPoint = null ;
			XYZ endPoint = null ;
			string xString = null ;
			string yString = null ;
			Line line_selected = null ; 
			while ( true )
			{
				ElementSet SetGroup = new ElementSet () ; 
				Transaction trans = new Transaction ( doc ) ;
				trans. Start ( "revit" ) ; 
				
				// The dialog is disabled only between the two picks, so its state in the catch
				// block tells which pick was cancelled. Cancelling the second pick re-enables it
				// and restarts the loop. Cancelling the first pick closes the dialog and ends the
				// command.
				try
				{
					startPoint = uiDoc. Selection. PickPoint ( "请选择一个点" ) ; 
					dlg. Enabled = false ;
					endPoint = uiDoc. Selection. PickPoint ( "请选择一个点" ) ; 
					dlg. Enabled = true ;
					trans. Commit();
				}
				catch(Exception ex)
				{
					trans.RollBack();
					if ( dlg. Enabled == false ) 
					{
						dlg. Enabled = true ;
						continue ;
					}
					else
					{
						dlg. Close () ;
						return Result. Succeeded ;
					}
				}
					
				// Its Length, the distance between the two picks, is reused as the leader length
				// when a fixed angle is applied.
				line_selected = uiApp. Application. Create. NewLine ( startPoint, endPoint, true );

				XYZ endMinusStart = endPoint - startPoint ; 
				Element eleArrow = Helper. GetSelectType < ElementType > ( doc , dlg. ArrowType ) ; 

				Transaction trans2 = new Transaction ( doc ); 
				trans2. Start ( "rev" ); 

				XYZ startPoint_2 = null ; 

				try
				{
					// With a fixed-angle value, the vector from (0, startY, 1) to the start point
					// goes to Helper.Rotate with the degrees turned into radians (30 becomes about
					// 0.524). The result is laid off from (0, startY, 1) at that vector's original
					// length. A value that fails to parse rolls back, closes the dialog and ends
					// the command.
					if ( dlg. TXTFixAngle. Trim () != "" )
					{
						XYZ endPt = null ; 
						//计算旋转点
						XYZ oriEndPoint = new XYZ ( 0, startPoint. Y, 1 ); 
						XYZ normalized = startPoint - oriEndPoint; 
						Line orizLine = uiDoc. Application. Application. Create. NewLine ( startPoint, new XYZ ( 0, startPoint. Y, 1 ), true ); 
						double enlargRate = Double. Parse ( dlg. TXTFixAngle ); 

						endPt = Helper. Rotate ( normalized, new XYZ ( 0, startPoint. Y, 1 ), enlargRate * Math.PI / 180 ); 
						XYZ endPoint_2 = new XYZ ( 0, startPoint. Y, 1 ) + endPt. Normalize () * orizLine. Length;
						startPoint_2 = endPoint_2 ;
					}
					else
					{
						startPoint_2 = startPoint ;
					}
				}
				catch ( Exception ex )
				{
					trans2. RollBack () ; 
					dlg. Close () ;
					return Result. Succeeded ; 
				}

				// The radio choice picks the prefixes "X=/Y=" or "A=/B="; TagPrecision is passed
				// as the numeric format string.
				if ( dlg. ischeckrdo == true )
				{
					xString = "X=" + startPoint_2. X. ToString ( dlg. TagPrecision ); 
					yString = "Y=" + startPoint_2. Y. ToString ( dlg. TagPrecision ); 
				}
				else
				{
					xString = "A=" + startPoint_2. X. ToString ( dlg. TagPrecision ); 
					yString = "B=" + startPoint_2. Y. ToString ( dlg. TagPrecision ); 
				}
				// Byte count of the X label in the default encoding serves as a width estimate.
				// For example, "X=12.34" is 7 bytes, so the estimated width is 7 * fontSize / 1.7.
				double stringLength = System. Text. Encoding. Default. GetBytes ( xString ). Length;
				Element element = Helper. GetSelectType < TextNoteType> ( doc, dlg. FontType ); 
				// Both sizes scale with the view: at scale 100 they are unchanged, and at scale
				// 200 they double.
				double fontSize = Helper. FontSize ( element as TextNoteType ) * view. Scale / 100; 
				double fontHeight = element. get_Parameter ( BuiltInParameter. TEXT_LINE_FEED_SPACING ). AsDouble () * view. Scale; 
				XYZ RhsStart = null ; 
				XYZ RhsEnd = null ; 
				TextNote point = null ; 
				// The text note's base direction is +X and its up direction is +Z.
				if ( null != endPoint )
				{
					XYZ endPtCloned = new XYZ ( endPoint. X, endPoint. Y, endPoint. Z ); 
					RhsStart = new XYZ ( 1, 0, 0 );
					RhsEnd = new XYZ ( 0, 0, 1 ); 
				}
				//点 

				try
				{
					// A "." note at the second pick, with a straight leader from the first pick,
					// carries the arrow. If creation throws, point stays null.
					point = doc. Create. NewTextNote ( doc. ActiveView, endPoint, RhsStart, RhsEnd, 1F, TextAlignFlags. TEF_ALIGN_LEFT, TextNoteLeaderTypes. TNLT_STRAIGHT_L, TextNoteLeaderStyles. TNLS_LINE, startPoint, endPoint, "." ); 

					SetGroup. Insert ( point ) ; 
				}
				catch ( Exception ex )
				{
				}

				//x
				XYZ sPt = new XYZ ( endPoint. X, endPoint. Y + fontHeight, endPoint. Z ); 
				XYZ ePt = new XYZ ( endPoint. X, endPoint. Y , endPoint. Z ); 
				// Angle between the drag vector and +X, in the range 0 to π radians.
				double orizLen = endMinusStart. AngleTo ( new XYZ ( 1, 0, 0 ) ); 
				//临时变量 
				XYZ normalizedInput = null ; 
				double Fixangle2 = 0 ; 
				try
				{
					// An empty or invalid value leaves the angle at 0.
					Fixangle2 = Double. Parse ( dlg. Fixangle ) ; 
				}
				catch ( Exception ex )
				{
				}
				// The drag vector is rotated about Z by an amount chosen per quadrant, and
				// endPoint is then moved to start plus that direction at the original drag length.
				// Example: a drag at 45° in the first quadrant with 30 entered rotates by -(π/4 -
				// π/6) = -π/12. At an axis boundary the first matching branch wins.
				if ( dlg. isFixangle == true )
				{
					if ( endMinusStart. X >= 0 && endMinusStart. Y >= 0 )
					{
						normalizedInput = Helper. Rotate ( endMinusStart, new XYZ ( 0, 0, 1 ), - ( orizLen - Fixangle2 * Math. PI / 180 ) ); 
					}
					else if ( endMinusStart. X <= 0 && endMinusStart. Y <= 0 )
					{
						normalizedInput = Helper. Rotate ( endMinusStart, new XYZ ( 0, 0, 1 ), orizLen + Fixangle2 * Math. PI / 180 + Math. PI ); 
					}
					else if ( endMinusStart. X >= 0 && endMinusStart. Y <= 0 )
					{
						normalizedInput = Helper. Rotate ( endMinusStart, new XYZ ( 0, 0, 1 ), orizLen - Fixangle2 * Math. PI / 180 ); 
					}
					else if ( endMinusStart. X <= 0 && endMinusStart. Y >= 0 )
					{
						normalizedInput = Helper. Rotate ( endMinusStart, new XYZ ( 0, 0, 1 ), -( orizLen + Fixangle2 * Math. PI / 180 + Math. PI ) ); 
					}
					XYZ endPoint_3 = startPoint + normalizedInput. Normalize () * line_selected. Length;
					endPoint = endPoint_3; 
				}

				// Drags with X >= 0 put the labels at the end point; otherwise they shift left by
				// the estimated text width. At scale 100 the dot sits 0.6 above the end, the X
				// label 0.4 above one line height, and the Y label 0.2 below, in internal units.
				if ( endMinusStart. X >= 0 && endMinusStart. Y >= 0 || endMinusStart. X >= 0 && endMinusStart. Y <= 0 )
				{
					point. Coord = new XYZ ( endPoint. X + stringLength * fontSize / 1.7, endPoint. Y + 0.6 * view. Scale / 100, endPoint. Z ); 
					sPt = new XYZ ( endPoint. X, endPoint. Y + fontHeight + 0.4 * view. Scale / 100, endPoint. Z ); 
					ePt = new XYZ ( endPoint. X, endPoint. Y - 0.2 * view. Scale / 100, endPoint. Z ); 
				}
				else if ( endMinusStart. X <= 0 && endMinusStart. Y <= 0 || endMinusStart. X <= 0 && endMinusStart. Y >= 0 )
				{
					point. Coord = new XYZ ( endPoint. X - stringLength * fontSize / 1.7, endPoint. Y + 0.6 * view. Scale / 100, endPoint. Z ); 
					sPt = new XYZ ( endPoint. X - stringLength * fontSize / 1.7, endPoint. Y + fontHeight + 0.4 * view. Scale / 100, endPoint. Z ); 
					ePt = new XYZ ( endPoint. X - stringLength * fontSize / 1.7, endPoint. Y - 0.2 * view. Scale / 100, endPoint. Z ); 
				}
				//点 
				point. Width = 00 ; 
				( point. TextNoteType ). get_Parameter ( BuiltInParameter. LEADER_ARROWHEAD ). Set ( eleArrow. Id ); 
				LeaderArray leaderArray = point. Leaders; 
				// Placing the elbow at the possibly angle-adjusted end point makes the leader bend
				// there.
				leaderArray [ 0 ]. Elbow = endPoint; 

				TextNote point_X = doc. Create. NewTextNote ( doc. ActiveView, sPt, RhsStart, RhsEnd, 0.0001, TextAlignFlags. TEF_ALIGN_LEFT, xString ); 
				point_X. TextNoteType = element as TextNoteType;
				// Each label box is the estimated text width plus 1.5, so the text stays on one
				// line.
				point_X. Width = stringLength * fontSize / 1.7 + 1.5 ; 
				SetGroup. Insert ( point_X ); 
				TextNote point_Y = doc. Create. NewTextNote ( doc. ActiveView, ePt, RhsStart, RhsEnd, 0.0001, TextAlignFlags. TEF_ALIGN_LEFT, yString ); 
				point_Y. TextNoteType = element as TextNoteType;
				point_Y. Width = stringLength * fontSize / 1.7 + 1.5 ; 
				SetGroup. Insert ( point_Y ); 
				trans2. Commit () ; 
				// 成组 
				Transaction transgroup = new Transaction ( doc, "group" );
				transgroup. Start ();
				RevitVersionFuncs. NewGroup ( doc, SetGroup ); 
				transgroup. Commit () ;
			}
		}
	}
}
