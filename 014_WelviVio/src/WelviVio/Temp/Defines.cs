/*
 * Holds shared string constants in two groups, ColName_ and xmlAtt_, and every value is exactly
 * the text after its prefix, so ColName_Width and xmlAtt_Width are separate constants that both
 * hold "Width".
 */
using System;

namespace WelviVio.Temp
{
    class Defines
    {
        /// <summary>
        /// Each ColName_ value is spelled the same as its suffix, Cofficient included, so any
        /// lookup by these strings must use that exact text.
        /// </summary>
        public const string ColName_Node = "Node";
        public const string ColName_Index = "Index";
        public const string ColName_Section = "Section";
        public const string ColName_Flow = "Flow";
        public const string ColName_AdditionalFlow = "AdditionalFlow";

        public const string ColName_Width = "Width";
        public const string ColName_Height = "Height";
        public const string ColName_Velocity = "Velocity";
        public const string ColName_Length = "Length";

        public const string ColName_R = "R";
        public const string ColName_PL = "PL";
        public const string ColName_Cofficient = "Cofficient";
        public const string ColName_PJ = "PJ";
        public const string ColName_P = "P";
        public const string ColName_FZP = "FZP";
        public const string ColName_ZYP = "ZYP";
        public const string ColName_Dif = "Dif";


        public const string xmlAtt_Name = "Name";
        public const string xmlAtt_Header = "Header";
        public const string xmlAtt_Width = "Width";
        public const string xmlAtt_Visible = "Visible";
    }
}
