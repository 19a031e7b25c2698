/*
 * Turns CSV text into a two-dimensional string array. CSVLoad passes a text asset's contents to
 * SplitCsvGrid, which splits the text on newlines and sends each line through SplitCsvLine's
 * regular expression to get one string per cell, with the outer quotes removed.
 */
using System.Linq;
using System.Text.RegularExpressions;

using UnityEngine;


namespace MyLib {
  public class MyCSV : MonoBehaviour {
    public static string[,] CSVLoad ( ref TextAsset csvtext ) {

      return SplitCsvGrid( csvtext.text );
    }

    public static string[,] SplitCsvGrid( string csvText ) {
      string[] lines = csvText.Split( "\n"[0] );

      // The column count comes from the first line alone, because the loop breaks after one pass.
      // The grid then leaves out the last line and the last cell of each row, so "a,b,c\n1,2,3\n"
      // becomes a 2 by 2 grid holding a, b, 1 and 2.
      int maxChar = 0;
      foreach( string line in lines ) {
        string[] vals = MyCSV.SplitCsvLine( line );
        maxChar = Mathf.Max( maxChar, vals.Length );
        break;
      }

      string[,] outputGrid = new string[lines.Length - 1, maxChar - 1];
      for( int row_i = 0; row_i < lines.Length - 1; row_i++ ) {

        string[] vals = MyCSV.SplitCsvLine( lines[row_i] );

        for( int col_i = 0; col_i < vals.Length - 1; col_i++ ) {
          outputGrid[row_i, col_i] = vals[col_i];
          // Clean the quoting
          outputGrid[row_i, col_i] = outputGrid[row_i, col_i].Replace( "\"\"", "\"" );
        }
      }
      return outputGrid;
    }//SplitCsvGrid

    /// <summary>
    /// 1行のCSVの内容からセル分割した配列を得る.
    /// </summary>
    public static string[] SplitCsvLine( string line ) {

      // Under ExplicitCapture only the named group x captures, so x is group 1. The lookahead
      // branch yields an empty cell between adjacent commas.
      return ( from System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches( line,
                                                                                                            @"(((?<x>(?=[,\r\n]+))|""(?<x>([^""]|"""")+)""|(?<x>[^,\r\n]+)),?)",
                                                                                                            System.Text.RegularExpressions.RegexOptions.ExplicitCapture )
              select m.Groups[1].Value ).ToArray();
    }
  }//MyCSV
}//MyLib
