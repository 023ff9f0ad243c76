/*
 * Creates a random nine-digit ID as an array of digits and derives two shown forms from it: the
 * whole number, and a nine-letter code. The letter code reorders the digits and then maps each
 * digit to a letter. Callers create the array with MakeID and pass it to the other two methods,
 * which read indices 0 to 8.
 */
using UnityEngine;

public class IDScript : MonoBehaviour
{
    public IDScript()
    {

    }

    //9桁の数字を生成
    public int[] MakeID()
    {
        int[] temp = new int[9];
        for (int i = 0; i < 9; i++)
        {
            // Truncating a float of at least 1 keeps the leading digit nonzero, so MakeOpenID
            // always yields a full nine-digit number.
            if (i == 0)
            {
                temp[i] = (int)Random.Range(1f,9f);
            }
            else
            {
                temp[i] = (int)Random.Range(0f, 9f);
            }
        }
        return temp;
    }

    //公開IDを作る
    public int MakeOpenID(int[] idData)
    {
        int temp = 0;
        for (int i = 0; i < 9; i++)
        {
            // Weights digit i by 10 to the power 8 − i; digits 1 through 9 give 123456789, and
            // nine nines still fit in an int.
            temp += idData[i] * (int)Mathf.Pow(10, 8 - i);
        }
        return temp;
    }

    //時計に表示する言葉を作る
    public string MakeOpenWatchWord(int[] idData)
    {
        string temp;
        string[] word = new string[9];
        // word[i] takes digit idData[map[i]]; with digits 1 through 9, the result is "ZHXPDWGJL".
        int[] map = new int[] { 7, 4, 0, 2, 6, 1, 3, 8, 5 };


        for (int i = 0; i < 9; i++)
        {
            word[i] = MakeWord(idData[map[i]]);
        }
        temp = word[0] + word[1] + word[2] + word[3] + word[4] + word[5] + word[6] + word[7] + word[8];
        return temp;
    }

    //数字を言葉に
    private string MakeWord(int num)
    {
        switch (num)
        {
            case 0:
                return "Q";
            case 1:
                return "X";
            case 2:
                return "W";
            case 3:
                return "P";
            case 4:
                return "G";
            case 5:
                return "H";
            case 6:
                return "L";
            case 7:
                return "D";
            case 8:
                return "Z";
            case 9:
                return "J";
            default:
                // Only digits 0 to 9 have letters; any other value becomes an asterisk.
                return "*";
        }
    }
}
