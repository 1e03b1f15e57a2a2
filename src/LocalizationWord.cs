/*
 * Holds one piece of text in fourteen language fields, each empty until set, and serializable so
 * it can be filled from data. GetText maps a language code to its field. PrintText writes a label
 * and the texts as one semicolon-separated line.
 */
using System;
using UnityEngine;

[Serializable]
public class LocalizationWord
{
    public string EN  = string.Empty;
    public string DE  = string.Empty;
    public string ES  = string.Empty;
    public string FR  = string.Empty;
    public string PL  = string.Empty;
    public string IT  = string.Empty;
    public string PT  = string.Empty;
    public string RU  = string.Empty;
    public string ZHS = string.Empty;
    public string ZHT = string.Empty;
    public string TR  = string.Empty;
    public string JP  = string.Empty;
    public string NL  = string.Empty;
    public string KO  = string.Empty;

    public string GetText( string language )
    {
        // Comparisons are exact and case-sensitive, so "de", null or any unlisted code returns the
        // EN text.
        if( language == "DE" ) { return DE; }
        if( language == "ES" ) { return ES; }
        if (language == "FR" ) { return FR; }
        if( language == "IT" ) { return IT; }
        if( language == "PL" ) { return PL; }
        if (language == "PT" ) { return PT; }
        if( language == "RU" ) { return RU; }
        if( language == "ZHS") { return ZHS; }
        if( language == "ZHT") { return ZHT; }
        if( language == "TR" ) { return TR; }
        if (language == "JP" ) { return JP; }
        if( language == "NL" ) { return NL; }
        if( language == "KO" ) { return KO; }
        return EN;
    }
    public string PrintText(string label)
    {
        // Each field is preceded by a semicolon and one more ends the line; with only EN set to
        // "Hello", label "hi" gives "hi;Hello" followed by thirteen semicolons.
        return string.Empty + label
        +";"+EN
        +";"+DE
        +";"+ES 
        +";"+FR
        +";"+IT
        +";"+PT 
        +";"+RU 
        +";"+ZHS 
        +";"+ZHT 
        +";"+TR 
        +";"+JP 
        +";"+NL
        +";"+KO 
        +";" 
        ;
    }

}
