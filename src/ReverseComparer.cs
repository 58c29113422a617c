/*
 * Orders objects descending, ignoring case, by swapping the arguments of CaseInsensitiveComparer.
 */
using System;
using System.Collections;

public class ReverseComparer : IComparer
{
  public int Compare( Object x, Object y )
  {
    return( (new CaseInsensitiveComparer()).Compare(y, x) );
  }
}
