/*
 * Shortens a decimal integer string to one digit after the point, with a suffix per power of 1000:
 * k, m, b, t, then aa through ae.
 */
using System.Numerics;
using UnityEngine;

public static class MathChange
{
    // 将获取的分数转化为科学计数法
    public static string OnChangeGlodNumber(string strTotal)
    {
        BigInteger numbers = BigInteger.Parse(strTotal);
        // Negative values are only logged. Every threshold test below is strictly greater-than, so
        // they fall through to the plain ToString branch.
        if(numbers < 0){
            Debug.Log(strTotal+"<color=red>=====金币单次为  总数==================</color>"+numbers);
 
        }
        // Above 1e30 a fixed string is returned. A value of exactly 1e30 instead reaches the ae
        // branch and prints as 1000.0ae.
        if (numbers > BigInteger.Parse("1000000000000000000000000000000")) //1e 30
        {
            return "999.9ae";
        }

        else if (numbers > BigInteger.Parse("1000000000000000000000000000")) //1e 27
        {
            // index is the digit count minus the zeros of the bound, that is, the digits left of
            // the point. Substring keeps one digit after it, truncating rather than rounding.
            int index = numbers.ToString().Length - ("1000000000000000000000000000".Length - 1);
            return numbers.ToString().Insert(index, ".").Substring(0, index + 2) + "ae";
        }
        else if(numbers > BigInteger.Parse("1000000000000000000000000"))  //1e 24
        {
            int index = numbers.ToString().Length - ("1000000000000000000000000".Length - 1);
            return numbers.ToString().Insert(index, ".").Substring(0, index + 2) + "ad";
        }
        else if (numbers > BigInteger.Parse("1000000000000000000000"))   //1e 21
        {
            int index = numbers.ToString().Length - ("1000000000000000000000".Length - 1);
            return numbers.ToString().Insert(index, ".").Substring(0, index + 2) + "ac";
        }
        else if(numbers > 1000000000000000000)   //1e 18
        {
            // From here down, the bounds fit in a long, so literals replace parsed strings. The
            // bound's digit count minus one is the number of digits moved behind the point.
            int index = numbers.ToString().Length - (1000000000000000000.ToString().Length - 1);
            return numbers.ToString().Insert(index, ".").Substring(0, index + 2) + "ab";
        }
        else if (numbers > 1000000000000000)   //1e 15
        {
            int index = numbers.ToString().Length - (1000000000000000.ToString().Length - 1);
            return numbers.ToString().Insert(index, ".").Substring(0, index + 2) + "aa";
        }
        else if (numbers > 1000000000000)   //1e 12
        {
            int index = numbers.ToString().Length - (1000000000000.ToString().Length - 1);
            return numbers.ToString().Insert(index, ".").Substring(0, index + 2) + "t";
        }
        else if (numbers > 1000000000)   //1e 9
        {
            int index = numbers.ToString().Length - (1000000000.ToString().Length - 1);
            return numbers.ToString().Insert(index, ".").Substring(0, index + 2) + "b";
        }
        else if (numbers > 1000000)   //1e 6
        {
            int index = numbers.ToString().Length - (1000000.ToString().Length - 1);
            return numbers.ToString().Insert(index, ".").Substring(0, index + 2) + "m";
        }
        else if (numbers > 1000)   //1e 3
        {
            // Example: 12345 has 5 digits, so index = 5 - 3 = 2; "12.345" is cut to "12.3" and
            // gets k. Exactly 1000 stays "1000", while 1001 becomes "1.0k".
            int index = numbers.ToString().Length - (1000.ToString().Length - 1);
            return numbers.ToString().Insert(index, ".").Substring(0, index + 2) + "k";
        }
        else
        {
            return numbers.ToString();
        }
    }
}
