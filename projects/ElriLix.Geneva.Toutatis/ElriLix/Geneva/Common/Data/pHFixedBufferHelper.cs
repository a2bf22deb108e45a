/*
 * Builds default sets of IUPAC pH buffer types for a given buffer count, in ascending order. The
 * sets start from IUPAC7 alone and widen as the count grows. Each call returns a fresh list that
 * the caller may change.
 */
using System.Collections.Generic;

namespace ElriLix.Geneva.Common.Data
{
  public static class pHFixedBufferHelper
  {
    /// <summary>
    /// Built once at type load with three buffers: IUPAC4, IUPAC7 and IUPAC10. readonly fixes only
    /// the reference, so any change to its contents is seen by every user.
    /// </summary>
    public static readonly List<pHBufferType> DefaultList  = GetList(3);

    public static List<pHBufferType> GetList(int nElements)
    {
      switch (nElements)
      {
        case 1:
        {
          var list = new List<pHBufferType>();
          list.Add(pHBufferType.IUPAC7);
          return list;
        }
        case 2:
          {
            var list = new List<pHBufferType>();
            list.Add(pHBufferType.IUPAC4);
            list.Add(pHBufferType.IUPAC7);
            return list;

          }
        case 3:
          {
            var list = new List<pHBufferType>();
            list.Add(pHBufferType.IUPAC4);
            list.Add(pHBufferType.IUPAC7);
            list.Add(pHBufferType.IUPAC10);
            return list;
          }
        case 4:
          {
            var list = new List<pHBufferType>();
            list.Add(pHBufferType.IUPAC4);
            list.Add(pHBufferType.IUPAC7);
            list.Add(pHBufferType.IUPAC10);
            list.Add(pHBufferType.IUPAC12);
            return list;
          }
        case 5:
          {
            var list = new List<pHBufferType>();
            list.Add(pHBufferType.IUPAC1);
            list.Add(pHBufferType.IUPAC4);
            list.Add(pHBufferType.IUPAC7);
            list.Add(pHBufferType.IUPAC10);
            list.Add(pHBufferType.IUPAC12);
            return list;
          }
        // Counts outside 1 to 5, including zero and negatives, give an empty list.
        default:
          return new List<pHBufferType>();
      }
    }
  }

}
