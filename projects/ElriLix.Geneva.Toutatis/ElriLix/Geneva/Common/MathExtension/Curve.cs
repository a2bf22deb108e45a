using System;

using Microsoft.VisualBasic;

namespace ElriLix.Geneva.Common.MathExtension
{
  public class Curve : Matrix
  {
    /// <summary>instantiation of a spline</summary>
    public readonly SplineBase Base;

    //============
    //constructors
    //============
    /// <summary>builder</summary>
    public Curve()
    {
      Base = new SplineBase(SplineBase.BaseTypes.BSpline_3);
    }

    //use instead of destructor
    public void Dispose()
    {
      Base.Dispose();
    }

    //=======
    //methods
    //=======

    //LocateValue used by the function Locate_VtoI
    /// <summary>obtient les deux index limites pour lesquels la valeur V est comprise dans la colonne VCol</summary>
    /// <remarks>si Ia<0 alors Ib=0, si Ib>MaxIdx alors Ia=maxIdx</remarks>
    /// <param name="V">valeur à localiser</param>
    /// <param name="VCol">colonne de la valeur</param>
    /// <param name="Ia">index situé à gauche de la valeur ou en Cote si V est Bort</param>
    /// <param name="Ib">index situé à droite de la valeur</param>
    /// <returns><b>true</b> si la localisation a été possible sans sortir de la spline</returns>
    public bool Locate_Value(double V, int VCol, ref int Ia, ref int Ib)   //d49
    {
      int Idx;
      double Val, PrevVal;
      double Vmin, Vmax;

      if ( LineBound == 0 )
        return false;

      if (Tools.IOutOf(VCol, 0, ColBound))
        return false;

      Val = Array[0, VCol];
      Vmin = Val;
      Vmax = Array[LineBound, VCol];

      if ( !Tools.Included(V,Vmin, Vmax))
        return false;

      PrevVal = Vmin;
      for (Idx = 1; Idx <= LineBound; Idx++)
        {
          Val = Array[Idx, VCol];
          if ( Tools.Included(V,PrevVal, Val))
            {
              Ia = Idx - 1;
              Ib = Idx;
              return true;
            }
          else
            {
              PrevVal = Val;
            }
        }
      return false;
    }

    //LocateValue used by the function Locate_VtoI
    /// <summary>obtient les deux index limites pour lesquels la valeur V est comprise dans la colonne VCol</summary>
    /// <remarks>si Ia<0 alors Ib=0, si Ib>MaxIdx alors Ia=maxIdx</remarks>
    /// <param name="V">valeur à localiser, incluse dans une des rallonges gauche ou droite tronquée à moitié
    /// de la spline</param>
    /// <param name="VCol">colonne de la valeur</param>
    /// <param name="Ia">index situé à gauche de la valeur ou en Cote si V est Bort</param>
    /// <param name="Ib">index situé à droite de la valeur</param>
    /// <returns>true si la localisation a été possible en prolongeant la spline sur ses rallonges gauche et droite</returns>
    public bool xLocate_Value(double V, int VCol,  ref int Ia, ref int Ib)   //d49
    {
      int Idx;
      double Val, PrevVal;
      double Vmin, Vmax;
      double XminExt, XmaxExt;

      if (LineBound == 0)
      {
        return false;
      }

      if (Tools.IOutOf(VCol, 0, ColBound))
      {
        return false;
      }

      Vmin = Array[0, VCol];
      Vmax = Array[LineBound, VCol];
      XminExt = GetxArray(0 - LineBound, VCol);
      XmaxExt = GetxArray(2 * LineBound, VCol);

      if (Tools.OutOf(V, XminExt, XmaxExt))
      {
        return false;
      }

      //valeur incluse dans rallonge gauche
      if ((Vmin <= Vmax & V < Vmin) | (Vmin > Vmax & V > Vmin))
      {
        PrevVal = GetxArray(0 - LineBound, VCol);
        for (Idx = 0 - LineBound; Idx <= -1; Idx++)
        {
          Val = GetxArray(Idx + 1, VCol);
          if (Tools.Included(V, PrevVal, Val))
          {
            Ia = Idx;
            Ib = Idx + 1;
            return true;
          }
          else
          {
            PrevVal = Val;
          }
        }
        //il n'y a pas de valeur, car cas impossible: inversion de Vmin et Vmax
        return false;
      }

      //valeur incluse dans rallonge droite
      else if ((Vmin <= Vmax & V > Vmax) | (Vmin > Vmax & V < Vmax))
      {
        PrevVal = Vmax;
        for (Idx = LineBound; Idx <= 2 * LineBound; Idx++)
        {
          Val = GetxArray(Idx + 1, VCol);
          if (Tools.Included(V, PrevVal, Val))
          {
            Ia = Idx;
            Ib = Idx + 1;
            return true;
          }
          else
          {
            PrevVal = Val;
          }
        }
        return false;
      }

      //valeur dans l'intervalle de la spline
      else
      {
        PrevVal = Vmin;
        for (Idx = 0; Idx <= LineBound; Idx++)
        {
          Val = Array[Idx + 1, VCol];
          if (Tools.Included(V, PrevVal, Val))
          {
            Ia = Idx;
            Ib = Idx + 1;
            return true;
          }
          else
          {
            PrevVal = Val;
          }
        }
        //il n'y a pas de valeur
        return false;
      }
    }

    /// <summary>int->value : returns the value corresponding to the interpolation of 'fromIdx'</summary>
    /// <remarks>calcul non basé sur la base d'adjonction liée à l'index fractionnaire</remarks>
    /// <param name="VCol">curve column to be used</param>
    /// <param name="fromIdx">index dependant of Base_Order</param>
    /// <param name="toValue">calculated value</param>
    /// <returns>true is method succeeded</returns>
    public bool Point_ItoV(int VCol, double fromIdx, ref double toValue)   //d49
    {
      int Idx, Idx0 = 0, Idx1 = 0;
      double Val;
      double Sum, XSum;
      double TV;

      if (Tools.IOutOf(VCol, 0, ColBound))
      {
        return false;
      }

      //la base doit être évaluée à partir d'une origine liée à l'index fractionnaire
      Base.X_Offset = fromIdx;  //index mis en référence par rapport à la base, on évalue ses coordonnées fractionnaires
      Base.iX_Expense(ref Idx1, ref Idx0);

      Sum = 0;
      XSum = 0;
      for (Idx = Idx1; Idx <= Idx0; Idx++)
      {
        //accès à la valeur par rapport à l'index
        Val = GetxArray(Idx, VCol);

        //la valeur de la base prend en compte l'offset pour le calcul
        TV = Base.GetY(Idx);

        //contribution du terme courant
        Sum += TV;
        XSum += TV * Val;
      }//for idx

      if (Sum == 0)
      {
        toValue = 0;
      }
      else
      {
        toValue = XSum / Sum;        //d49: XSum=S(Base.GetY(Rank)*getXArray(Rank,VCol))
      }

      return true;
    }

    /// <summary>
    /// <b>Locate_InterpolatedValue</b> returns an integer corresponding to the pair of points Ia,Ib to be passed 
    /// to interpolation formula
    /// Point_ItoV, i.e. begins interpolation search of pair of points by looking at 
    /// Index  points contiguous to Index
    /// </summary>
    /// <param name="V">output interpolated value</param>
    /// <param name="Idx">initial guess for interpolation point</param>
    /// <param name="VCol">working col</param>
    /// <param name="Ia">first index of point pair</param>
    /// <param name="Ib">second index of point pair</param>
    /// <returns>true if method succeeded</returns>
    public bool Locate_InterpolatedValue(double V, int Idx, int VCol, ref int Ia, ref int Ib)   //d49
    {
      //logic
      bool Result = false;
      int Cpt = 1;

      //calculation
      bool R;
      double Va = 0, Vb = 0;

      //patch, int not fractionnal
      double K = Idx;

      if (LineBound < 2)
      {
        return false;
      }
      if (K < 0)
      {
        return false;
      }
      if (K > LineBound)
      {
        return false;
      }

      if (K > 0)
      {
        Ib = (int)Math.Round(K);
      }
      else if (K < LineBound)
      {
        Ib = (int)Math.Round(K) + 1;
      }
      else
      {
        return false;
      }

      Ia = Ib - 1;
      if (Ia < 0)
      {
        return false;
      }

      Result = false;
      Cpt = 1;
      do
      {

        R = Point_ItoV(VCol, Ia, ref Va);
        if (!(R))
        {
          break;
        }

        R = Point_ItoV(VCol, Ib, ref Vb);
        if (!(R))
        {
          break;
        }

        if (Vb >= Va)
        {     //la fonction monotone croît
          if (V >= Va & V <= Vb)
          {
            Result = true;
            break;
          }
          else
          {
            if (V > Va & V > Vb)
            {
              Ib = Ib + 1;
            }
            else
            {
              Ib = Ib - 1;
            }
          }
        }
        else
        {     //la fonction monotone  décroît
          if (V <= Va & V >= Vb)
          {
            Result = true;
            break;
          }
          else
          {
            if (V < Va & V < Vb)
            {
              Ib = Ib + 1;
            }
            else
            {
              Ib = Ib - 1;
            }
          }
        }
        if (Ib < 1 | Ib > LineBound)
        {
          break;
        }            //pas de solution
        Ia = Ib - 1;
        Cpt = Cpt + 1;
      } while (Cpt <= 10);

      return Result;
    }

    /// <summary>Point_VtoI_Refine searches the index corresponding to V using fromIdx</summary>
    /// <remarks>interpolation is used on candidate interval iterate until MaxError</remarks>
    /// <param name="VCol">matrix column</param>
    /// <param name="fromIdx">first idx to use to find coordinates</param>
    /// <param name="fromV">value we are looking for</param>
    /// <param name="toIdx">resulting fractionnal index</param>
    /// <param name="toV">the value found</param>
    /// <returns>true is dichotomy succeeded</returns>
    public bool Point_VtoI_Refine(int VCol, int fromIdx, double fromV, ref double toIdx, ref double toV)   //d49
    {
      //call refine with default MaxError & Nbr of iterations
      double MaxError = 1e-5;
      int NbIter = 0;
      double vError = 0;
      return Point_VtoI_Refine(VCol, MaxError, fromIdx, fromV, ref toIdx, ref toV, ref NbIter, ref vError);
    }

    /// <summary>Point_VtoI searches the index corresponding to V using fromIdx</summary>
    /// <remarks>interpolation is used on candidate interval iterate until MaxError</remarks>
    /// <param name="VCol">matrix column</param>
    /// <param name="MaxError">precision required for successful convergence</param>
    /// <param name="fromIdx">first idx to use to find coordinates</param>
    /// <param name="fromV">value we are looking for</param>
    /// <param name="toIdx">resulting fractionnal index</param>
    /// <param name="toV">the value found</param>
    /// <param name="toNbIter">number of iterations used</param>
    /// <param name="toVError">value of final error</param>
    /// <returns>true is dichotomy succeeded</returns>
    public bool Point_VtoI_Refine(int VCol, double MaxError, int fromIdx, double fromV, ref double toIdx, ref double toV, ref int toNbIter, ref double toVError)   //d49
    {
      //variable declaration
      int Ia, Ib;
      double Idx;
      double Ax, Bx;
      double Vx1 = 0, Vx2 = 0, X = 0;
      double Error = 0, sError;
      bool R;

      //search interval
      Ia = 0;
      Ib = 0;
      R = Locate_InterpolatedValue(fromV, fromIdx, VCol, ref Ia, ref Ib);
      if (!R)
      {
        return false;
      }

      Ax = Ia;             //bornes de l'intervalle de recherche de V
      Bx = Ib;
      Idx = (Ax + Bx) / 2;                      //cote  correspondant à la valeur recherchée

      //la solution sera (x) pour la cote définie par (divx + 0.5)
      R = Point_ItoV(VCol, Ax, ref Vx1);        //valeur de Vx1 au point d'origine = bord gauche (ou proche bord gauche) de l'intervalle
      R = Point_ItoV(VCol, Bx, ref Vx2);        //valeur de Vx2 au point d'origine = bord droite (ou proche bord droite) de l'intervalle
      R = Point_ItoV(VCol, Idx, ref X);         //valeur en Xm au point d'origine = milieu de l'intervalle

      sError = Vx2 - Vx1;

      toNbIter = 1;
      do
      {
        //calcul nouveau bord pour l'intervalle
        if (Vx1 < Vx2)
        {
          //est-ce qu'imin = valeur du point d'origine, Vmin < Vint ?
          if (fromV > X)
          {
            Ax = Idx;
            Vx1 = X;
          }
          else
          {
            Bx = Idx;
            Vx2 = X;
          }
        }
        else
        {
          if (fromV < X)
          {
            Ax = Idx;
            Vx1 = X;
          }
          else
          {
            Bx = Idx;
            Vx2 = X;
          }
        }

        //calcul index en cote fractionnaire et valeur correspondante
        Idx = (Ax + Bx) / 2;
        R = Point_ItoV(VCol, Idx, ref X);
        if (sError != 0)
        {
          Error = Math.Abs((fromV - X) / sError);
          if (Error <= MaxError)
          {
            break;
          }
        }

        toNbIter++;
      } while (toNbIter <= 20);

      toIdx = Idx;
      toV = X;
      toVError = Error;
      return (Error <= MaxError);
    }

    /// <summary>Point_VtoI searches the index corresponding to V</summary>
    /// <remarks>interpolation is used on candidate interval iterate</remarks>
    /// <param name="VCol">matrix column</param>
    /// <param name="fromV">value we are looking for</param>
    /// <param name="toIdx">resulting fractionnal index</param>
    /// <returns>true if the index was found</returns>
    public bool Point_VtoI(int VCol, double fromV, ref double toIdx)   //d49
    {
      //call point_VtoI with dummy value
      double toV = 0;
      return Point_VtoI(VCol, fromV, ref toIdx, ref toV);
    }

    /// <summary>Point_VtoI searches the index corresponding to V</summary>
    /// <remarks>Interessant lors de l'utilisation de deltaI uniforme dans le traitement des courbes.</remarks>
    /// Il devient estimé d'avoir un index dont la coordonnée est fractionnaire, car l'interpolation est systèpatique.
    /// <param name="VCol">matrix column</param>
    /// <param name="fromV">value we are looking for</param>
    /// <param name="toIdx">resulting fractionnal index</param>
    /// <param name="toV">the final V value</param>
    /// <returns>true if the index was found</returns>
    public bool Point_VtoI(int VCol, double fromV, ref double toIdx, ref double toV)   //d49
    {
      //call without details
      int Na = 0;
      double MaxError = 0.001d;

      //not interested, dummy value
      double toVError = 0;
      return Point_VtoI(VCol, MaxError, fromV, ref toIdx, ref toV, ref Na, ref toVError);
    }

    /// <summary>Point_VtoI searches the index corresponding to V</summary>
    /// <remarks>Interessant lors de l'utilisation de deltaI uniforme dans le traitement des courbes.</remarks>
    /// Il devient estimé d'avoir un index dont la coordonnée est fractionnaire, car l'interpolation est systèpatique.
    /// <param name="VCol">matrix column</param>
    /// <param name="fromV">value we are looking for</param>
    /// <param name="toIdx">resulting fractionnal index</param>
    /// <param name="toV">the V value obtained after search</param>
    /// <param name="toNbIter">number of iterations used</param>
    /// <param name="toVError">value of final error</param>
    public bool Point_VtoI(int VCol, double MaxError, double fromV, ref double toIdx, ref double toV, ref int toNbIter, ref double toVError)   //d49
    {
      //variable declaration
      int Bu = 0, Br = 0;

      toIdx = 0;
      toV = 0;
      toNbIter = 0;
      toVError = 0;

      //returns an integer corresponding to the pair of points to be passed to interpolation formula
      if (Tools.IOutOf(VCol, 0, ColBound))
      {
        return false;
      }

      if (LineBound == 0)
      {
        toV = Array[0, VCol];
        return true;
      }

      int Ia = 0;
      int Ib = 0;
      bool RB = xLocate_Value(fromV, VCol, ref Ia, ref Ib);
      Bu = Ia;
      Br = Ib;

      if (!RB)
      {
        return false;
      }

      //refine method for finding corresponding x
      return Point_VtoI_Refine(VCol, MaxError, Br, fromV, ref toIdx, ref toV, ref toNbIter, ref toVError);
    }

    /// <summary>Point_XtoY gets the coordinates from interpolation forXCol</summary>
    /// <param name="XCol">Column usded for search</param>
    /// <param name="YCol">Column used for interpolation</param>
    /// <param name="fromX">Input value to search in XCol</param>
    /// <param name="toY">Interpolated value in YCol</param>
    /// <returns>true is method succeeded</returns>
    public bool Point_XtoY(int XCol, int YCol, double fromX, ref double toY)   //d49
    {
      toY = 0;

      if (LineBound == 0)
      {
        return false;
      }

      //colmun index valdiations
      if (Tools.IOutOf(XCol, 0, ColBound))
      {
        return false;
      }
      if (Tools.IOutOf(YCol, 0, ColBound))
      {
        return false;
      }

      if (Tools.OutOf(fromX, Array[0, XCol], Array[LineBound, XCol]))
      {
        return false;
      }

      //looking for index in column XCol
      double Idx = 0;
      double toV = 0;
      Point_VtoI(XCol, fromX, ref Idx, ref toV);

      //interpolation value in YCol
      bool R = Point_ItoV(YCol, Idx, ref toY);

      return true;
    }

    /// <summary>Y as a function of X, convert the value of X into Y</summary>
    /// <param name="XCol">X coordinate source column(best view from origin if possible)</param>
    /// <param name="YCol">Y coordinate destination column</param>
    /// <param name="fromY">La valeur de l'ordonnée pour laquelle on veut la valeur de l'abscisse</param>
    /// <param name="toX">la valeur interpolée de l'abscisse</param>
    /// <returns>true si l'opération a réussi</returns>
    public bool Point_YtoX(int XCol, int YCol, double fromY, ref double toX)   //d49
    {
      //utilise la même fonction mais avec colonnes et valeurs inversées
      return Point_XtoY(YCol, XCol, fromY, ref toX);
    }

    /// <summary>Point_ItodV_dI is derivation of V by I</summary>
    /// <param name="VCol">calumn to use as source</param>
    /// <param name="fromIdx">fractionnary index</param>
    /// <param name="todV_dI">calculation</param>
    /// <returns>true is method succeeded</returns>
    public bool Point_ItodV_dI(int VCol, double fromIdx, ref double todV_dI)   //d49
    {
      double toV = 0;
      double Di = 0.01;

      todV_dI = 0;

      if (LineBound == 0)
      {
        return false;
      }
      if (Tools.IOutOf(VCol, 0, ColBound))
      {
        return false;
      }

      bool R = Point_ItoV(VCol, fromIdx - Di, ref toV);

      double toV2 = 0;
      R = Point_ItoV(VCol, fromIdx + Di, ref toV2);

      //la pente (dV/dI)
      todV_dI = (toV2 - toV) / (2 * Di);

      return true;    //tout s'est bien passé
    }

    /// <summary>Point_ItodY_dX is derivation of Y by X</summary>
    /// <param name="XCol">calumn to use as source</param>
    /// <param name="YCol">calumn to use as destination</param>
    /// <param name="fromIdx">fractionnary index</param>
    /// <param name="todY_dX">calculation</param>
    /// <returns>true is method succeeded</returns>
    public bool Point_ItodY_dX(int XCol, int YCol, double fromIdx, ref double todY_dX)   //d49
    {
      double tod2V_dI = 0, tod2Y_dI = 0;

      todY_dX = 0;
      if (LineBound == 0)
      {
        return false;
      }
      if (Tools.IOutOf(XCol, 0, ColBound))
      {
        return false;
      }
      if (Tools.IOutOf(YCol, 0, ColBound))
      {
        return false;
      }

      bool R = Point_ItodV_dI(XCol, fromIdx, ref tod2V_dI);
      if (!R)
      {
        return false;
      }

      R = Point_ItodV_dI(YCol, fromIdx, ref tod2Y_dI);
      if (!R)
      {
        return false;
      }

      if (tod2V_dI == 0)
      {
        return false;
      }

      todY_dX = tod2Y_dI / tod2V_dI;
      return true;
    }

    /// <summary>Point_XtodY_dX should be dY/dX=dY/dI*dI/dX : we don't use method Point_ItodY_dX</summary>
    /// <param name="XCol">calumn to use as source</param>
    /// <param name="YCol">calumn to use as destination</param>
    /// <param name="fromX">fractionnary index</param>
    /// <param name="todY_dX">calculation</param>
    /// <returns>true is method succeeded</returns>
    public bool Point_XtodY_dX(int XCol, int YCol, double fromX, ref double todY_dX)   //d49
    {
      bool R = false;
      todY_dX = 0;
      if (LineBound == 0)
      {
        return false;
      }
      if (Tools.IOutOf(XCol, 0, ColBound))
      {
        return false;
      }
      if (Tools.IOutOf(YCol, 0, ColBound))
      {
        return false;
      }

      if (Tools.OutOf(fromX, Array[0, XCol], Array[LineBound, XCol]))
      {
        return false;
      }

      double Idx = 0;
      double toV = 0;
      Point_VtoI(XCol, fromX, ref Idx, ref toV);
      R = Point_ItodY_dX(XCol, YCol, Idx, ref todY_dX);
      return R;
    }

    /// <summary>Point_Itod2V_dI returns the second derivative of V by I</summary>
    /// <param name="VCol">calumn to use as source</param>
    /// <param name="fromIdx">fractionnary index</param>
    /// <param name="tod2V_dI">calculation</param>
    /// <returns>true is method succeeded</returns>
    public bool Point_Itod2V_dI(int VCol, double fromIdx, ref double tod2V_dI)   //d49, 
    {
      double toV = 0;
      double Di = 0.01;

      tod2V_dI = 0;
      if (LineBound == 0)
      {
        return false;
      }
      if (Tools.IOutOf(VCol, 0, ColBound))
      {
        return false;
      }
      bool R = Point_ItoV(VCol, fromIdx - Di, ref toV);


      double toV2 = 0, toV0 = 0;
      R = Point_ItoV(VCol, fromIdx, ref toV0);
      R = Point_ItoV(VCol, fromIdx + Di, ref toV2);

      //accroissement de la pente
      tod2V_dI = (toV - (2 * toV0) + toV2) / Math.Pow(Di, 2);
      return true;
    }

    /// <summary>Point_Itod2Y_dX returns the second derivative of Y by X</summary>
    /// <param name="XCol">first Column</param>
    /// <param name="YCol">second Column</param>
    /// <param name="fromIdx">fractionnary index</param>
    /// <param name="tod2Y_dX">calculation</param>
    /// <returns>true is method succeeded</returns>
    public bool Point_Itod2Y_dX(int XCol, int YCol, double fromIdx, ref double tod2Y_dX)   //d49
    {
      tod2Y_dX = 0;
      double Di = 0.01;

      if (LineBound == 0)
      {
        return false;
      }
      if (Tools.IOutOf(XCol, 0, ColBound))
      {
        return false;
      }
      if (Tools.IOutOf(YCol, 0, ColBound))
      {
        return false;
      }

      double tIdx0 = fromIdx - Di;
      double tIdx2 = fromIdx + Di;

      double V0 = 0, V2 = 0;
      bool R = Point_ItoV(XCol, tIdx0, ref V0);
      R = Point_ItoV(XCol, tIdx2, ref V2);


      double d0 = 0, d2 = 0;
      R = Point_ItodY_dX(XCol, YCol, tIdx0, ref d0);
      R = Point_ItodY_dX(XCol, YCol, tIdx2, ref d2);

      if (V0 == V2)
      {
        return false;
      }

      tod2Y_dX = (d2 - d0) / (V2 - V0);
      return true;
    }

    /// <summary>Point_Xtod2Y_dX returns the second derivative of Y by X, (la dérivée s'exprime en fonction de la pente dY/dX</summary>
    /// <param name="XCol">la première colonne</param>
    /// <param name="YCol">la deuxième colonne</param>
    /// <param name="fromX">la valeur en X que l'on veut évaluer</param>
    /// <param name="tod2Y_dX">la deuxième dérivée que nous voulons obtenir</param>
    /// <returns>true si l'opération a réussi</returns>
    public bool Point_Xtod2Y_dX(int XCol, int YCol, double fromX, ref double tod2Y_dX)   //d49
    {
      tod2Y_dX = 0;
      if (LineBound == 0)
      {
        return false;
      }
      if (Tools.IOutOf(XCol, 0, ColBound))
      {
        return false;
      }
      if (Tools.IOutOf(YCol, 0, ColBound))
      {
        return false;
      }

      if (Tools.OutOf(fromX, Array[0, XCol], Array[LineBound, XCol]))
      {
        return false;
      }

      //obtenir l'index en cote fractionnaire correspondant à la valeur fromX
      double Idx = 0;
      double toV = 0;
      Point_VtoI(XCol, fromX, ref Idx, ref toV);
      bool R = Point_Itod2Y_dX(XCol, YCol, Idx, ref tod2Y_dX);

      return R;
    }

    /// <summary>calcule pour un index donné la valeur de la courbure</summary>
    /// <param name="XCol">la colonne pour les valeurs en x</param>
    /// <param name="YCol">la colonne pour les valeurs en y</param>
    /// <param name="XScale">l'échelle en x, Xmax</param>
    /// <param name="YScale">l'échelle en y, Ymax</param>
    /// <param name="fromIdx">valeur fonction du Ib pour laquelle la courbure devra être évaluée</param>
    /// <param name="toCrv">valeur de la courbure en cet index</param>
    /// <returns>true si l'opération a réussi</returns>
    public bool Point_ItoCurvature(int XCol, int YCol, double XScale, double YScale, int fromIdx, ref double toCrv)   //d49
    {
      double numX, denX;
      double du = 0.001;
      double tIdx0, tIdx1, tIdx2;
      double tV0 = 0, tV1 = 0, tV2 = 0;
      double vdu;

      toCrv = 0;
      if (LineBound == 0)
      {
        return false;
      }
      if (XScale == 0)
      {
        return false;
      }
      if (YScale == 0)
      {
        return false;
      }
      if (Tools.IOutOf(XCol, 0, ColBound))
      {
        return false;
      }
      if (Tools.IOutOf(YCol, 0, ColBound))
      {
        return false;
      }

      tIdx1 = fromIdx;
      tIdx0 = tIdx1 - du;
      tIdx2 = tIdx1 + du;

      vdu = 2 * du;
      bool R = Point_ItoV(XCol, tIdx0, ref tV0);
      tV0 /= XScale;
      R = Point_ItoV(XCol, tIdx1, ref tV1);
      tV1 /= XScale;
      R = Point_ItoV(XCol, tIdx2, ref tV2);
      tV2 /= XScale;

      //le numeration peur XCol et YCol
      double diX = (tV2 - tV0) / vdu;
      double d2X = (tV0 - 2 * tV1 + tV2) / Math.Pow(du, 2);


      R = Point_ItoV(YCol, tIdx0, ref tV0);
      tV0 /= YScale;
      R = Point_ItoV(YCol, tIdx1, ref tV1);
      tV1 /= YScale;
      R = Point_ItoV(YCol, tIdx2, ref tV2);
      tV2 /= YScale;

      double diY = (tV2 - tV0) / vdu;
      double d2Y = (tV0 - 2 * tV1 + tV2) / Math.Pow(du, 2);

      numX = (diX * d2Y - d2X * diY);
      denX = Math.Pow(Math.Pow(diX, 2) + Math.Pow(diY, 2), 1.5);

      toCrv = numX / denX;

      return true;
    }

    /// <summary>Point_ItoExpOrg returns the top of the expected psychometric curve given a XDist parameter</summary>
    /// <param name="XCol">x coordinatess</param>
    /// <param name="YCol">y coordinatess</param>
    /// <param name="XDist">parameter</param>
    /// <param name="fromIdx">index whose abscissa is the centre of the evaluation</param>
    /// <param name="toOrdinate">Output the ordinate at the origin of the curve</param>
    /// <returns>true is method succeeded</returns>
    public bool Point_ItoExpOrg(int XCol, int YCol, double XDist, int fromIdx, ref double toOrdinate)   //d49
    {
      double a, b;
      double X1, X2;
      double Xmin, Xmax;
      double Y0 = 0, Y1 = 0, Y2 = 0;
      bool R;
      double Xc = 0;

      toOrdinate = 0;
      if (LineBound == 0)
      {
        return false;
      }
      if (XDist <= 0)
      {
        return false;
      }
      if (Tools.OutOf(fromIdx,0,LineBound))
      {
        return false;
      }
      if (Tools.IOutOf(XCol, 0, ColBound))
      {
        return false;
      }
      if (Tools.IOutOf(YCol, 0, ColBound))
      {
        return false;
      }

      //taking XScale for test
      Xmin = Array[0, XCol];
      Xmax = Array[LineBound, XCol];
      if (Math.Abs(Xmax - Xmin) < 2 * XDist)
      {
        return false;
      }

      //the ordinate of apex is given by the minimum of the following expression
      //      Y(Xc-XDist)+Y(Xc+XDist)-2Y(Xc)=a
      //      a*Y(Xc)=Y(Xc-XDist)*Y(Xc+XDist)-(Y(Xc))²=b
      //Ordinate Y@apex given by
      //      Y(Xc)=b/a

      R = Point_ItoV(XCol, fromIdx, ref Xc);

      if (Xc - XDist < Xmin)
      {
        X1 = Xmin;
        Xc = X1 + XDist;
        X2 = Xc + XDist;
      }
      else if (Xc + XDist > Xmax)
      {
        X2 = Xmax;
        Xc = X2 - XDist;
        X1 = Xc - XDist;
      }
      else
      {
        X1 = Xc - XDist;
        X2 = Xc + XDist;
      }

      R = Point_XtoY(XCol, YCol, X1, ref Y0);
      if (!R)
      {
        return false;
      }
      R = Point_XtoY(XCol, YCol, Xc, ref Y1);
      if (!R)
      {
        return false;
      }
      R = Point_XtoY(XCol, YCol, X2, ref Y2);
      if (!R)
      {
        return false;
      }

      a = Y0 - 2 * Y1 + Y2;

      if (a == 0)
      {
        return true;
      }

      b = Y0 * Y2 - Math.Pow(Y1, 2);

      toOrdinate = b / a;
      return true;
    }

    /// <summary>
    /// Curve_Clean lisse les valeurs en Y définie dans la matrice, de telle sorte que ne peuvent exister 2 valeurs en
    /// Y pour une même valeur de X
    /// </summary>
    /// <param name="XCol">la courbe met les valeurs en X à cet endroit</param>
    /// <param name="YCol">la courbe les met à cet endroit</param>
    /// <param name="RCol">on applique la courbe à cet endroit</param>
    /// <param name="NbPtsDeleted">le nombre de points détruits par le nettoyage</param>
    /// <param name="NbPtsChanged">le nombre de points</param>
    /// <returns>true si l'opération a réussi</returns>
    public bool Curve_Clean(int XCol, int YCol, int RCol, ref int NbPtsDeleted, ref int NbPtsChanged)   //d49
    {
      if (RCol == XCol)
      {
        return false;
      }
      Col_Copy(RCol, YCol);
      return Curve_Clean(XCol, RCol, ref NbPtsDeleted, ref NbPtsChanged);
    }


    /// <summary>Curve_Clean lisse les valeurs en Y définie dans la matrice, de telle sorte que ne peuvent exister 2 valeurs en Y pour une même valeur de X</summary>
    /// <param name="XCol">la courbe met les valeurs en X à cet endroit</param>
    /// <param name="YCol">la courbe les met à cet endroit</param>
    /// <param name="NbPtsDeleted">le nombre de points détruits par le nettoyage</param>
    /// <param name="NbPtsChanged">le nombre de points</param>
    /// <returns>true si l'opération a réussi</returns>
    public bool Curve_Clean(int XCol, int YCol, ref int NbPtsDeleted, ref int NbPtsChanged)   //d49
    {
      double prec;
      bool sol;
      double Vp, Vm, Vn, Swl;
      int na, i;
      double K;
      double D2y;
      double sum2, sum, sum0;
      int no;
      int pts;
      Matrix Lm = new Matrix(1, 0);

      sol = false;
      if (!Tools.IOutOf(XCol, 0, ColBound) && !Tools.IOutOf(YCol, 0, ColBound))
      {
        // le principe est très simple: on élimine les valeurs pour lesquelles chaque
        // X apparaît plus d'une fois

        // 1 - on trie les valeurs selon l'axe X (dans une certaine mesure)
        // 2 - on va le long de l'axe X en sautant les indices qui correspondent à une valeur
        //     de X qui est la même que la valeur de X de l'index précédent
        no = 0;
        prec = Array[0, XCol];
        for (i = 1; i <= LineBound; i++)
        {
          D2y = Array[i, XCol];
          if (no == 0)
          {
            if (D2y == prec)
            {
              Line_Copy(no, i);
            }
            else
            {
              Line_Copy(no, i - 1);
              no++;
              Line_Copy(no, i);
              prec = D2y;
            }
          }
          else
          {
            if (D2y == prec)
            {
              continue;
            }
            no = no + 1;
            Line_Copy(no, i);
            prec = D2y;
          }
        }

        NbPtsDeleted = LineBound - no;
        Resize(no, ColBound);

        // 3 - on arrondi les pointes en enlevant les valeurs isolées, on fait cela itérativement
        //     car on ne peut pas être sûr que l'on a supprimé toutes les valeurs qui étaient des
        //     pointes en une seule fois
        if (LineBound < 3)
        {
          sol = true;
        }
        else
        {
          na = ColBound;
          Resize(LineBound, na + 4);
          Col_SetValue(na + 1, 0);
          Col_SetValue(na + 2, 0);
          Col_SetValue(na + 3, 0);
          Col_SetValue(na + 4, 0);

          NbPtsChanged = 0;
          do
          {
            for (i = 1; i <= LineBound - 1; i++)
            {
              sol = Convert.ToBoolean(TwoPointsLine(ref Lm, XCol, YCol, i - 1, i + 1));
              prec = Lm.Array[0, 0];
              D2y = Lm.Array[1, 0];
              Vp = Array[i, XCol];
              Vn = Array[i, YCol];
              if (sol)
              {
                Vm = D2y * Vp + prec;
              }
              else
              {
                Vm = 0;
              }
              Swl = Vn - Vm;
              Array[i, na + 1] = Swl;
            }

            sum0 = double.MaxValue;
            sum2 = double.MinValue;
            sum = 0;
            for (i = 1; i <= LineBound - 1; i++)
            {
              K = Array[i, na + 1] - Array[i - 1, na + 1];
              K = K + Array[i, na + 1] - Array[i + 1, na + 1];
              K = Math.Abs(K);
              Array[i, na + 2] = K;
              sum0 = Math.Min(sum0, K);
              sum2 = Math.Max(sum2, K);
              if (i == 1)
              {
                sum = K;
              }
              else
              {
                sum = (K + 15 * sum) / 16;
              }
              Array[i, na + 3] = sum;
            }

            pts = 0;
            for (i = 1; i <= LineBound - 1; i++)
            {
              D2y = Array[i, na + 2];
              if (Array[i, na + 2] > 1.5 * Array[i, na + 3])
              {
                Vp = Array[i - 1, na + 2];
                Vn = Array[i + 1, na + 2];
                if (D2y > Vp & D2y > Vn)
                {
                  Vm = Math.Sign(Array[i - 1, na + 1]);
                  prec = Math.Sign(Array[i, na + 1]);
                  sum2 = Math.Sign(Array[i + 1, na + 1]);
                  if (prec != Vm)
                  {
                    if (prec != sum2)
                    {
                      if (Array[i, na + 4] < 1)
                      {
                        D2y = Array[i, YCol];
                        sol = Convert.ToBoolean(TwoPointsLine(ref Lm, XCol,YCol, i - 1, i + 1));
                        prec = Lm.Array[0, 0];
                        D2y = Lm.Array[1, 0];
                        D2y = (D2y * Array[i, XCol]) + prec;
                        Array[i, YCol] = D2y;
                        Array[i, na + 4] = Array[i, na + 4] + 1;
                        pts = pts + 1;
                      }
                    }
                  }
                }
              }
            }
            NbPtsChanged = NbPtsChanged + pts;
          } while (pts != 0);

          Resize(LineBound, na);
          sol = true;
        }
      }

      Lm.Dispose();

      return sol;             //tout s'est bien passé
    }

    /// <summary>
    /// Curve_AddNoise ajoute du bruit aléatoirement réparti dans une zone se situant à plus ou moins l'amplitude du bruit
    /// Prend la colonne 0 comme source
    /// </summary>
    /// <param name="fromCol">la colonne source</param>
    /// <param name="toCol">la colonne destination</param>
    /// <param name="NoiseAmplitude">l'amplitude du bruit</param>
    /// <returns>true si l'opération a réussi</returns>
    public bool Curve_AddNoise(int fromCol, int toCol, double NoiseAmplitude)   //d49
    {
      if (Tools.IOutOf(fromCol, 0, ColBound))
      {
        return false;
      }

      double x;
      int i;
      double DY;


      double MaxVal = GetCol_MaxVal(fromCol);
      double MinVal = GetCol_MinVal(fromCol);
      double Xe = NoiseAmplitude * (MaxVal - MinVal) / 100;

      Col_Copy(toCol, fromCol);

      Microsoft.VisualBasic.VBMath.Randomize();
      for (i = 0; i <= LineBound; i++)
      {
        x = Array[i, toCol];

        DY = VBMath.Rnd() - 0.5;
        x = x + DY * Xe;
        Array[i, toCol] = x;
      }

      return true;      //tout s'est bien passé
    }

    /// <summary>Curve_Sample_StepX calcul par la méthode Point_XtoY pour les espaces en X de StepX</summary>
    /// <param name="XCol">la colonne en lequel placer la valeur x</param>
    /// <param name="YCol">la colonne en laquelle placer la valeur y</param>
    /// <param name="StepX">le pas sur l'axe des X entre chaque point</param>
    /// <param name="Result">la matrice qui reçoit les points échantillonnés</param>
    /// <returns>true si l'opération a réussi</returns>
    public bool Curve_Sample_StepX(int XCol, int YCol, double StepX, ref Matrix Result)   //d49
    {
      //Curve_Sample_StepX calcul par la méthode Point_XtoY pour les espaces en X de StepX
      if (Tools.IOutOf(XCol, 0, ColBound))
      {
        return false;
      }
      if (Tools.IOutOf(YCol, 0, ColBound))
      {
        return false;
      }
      if (StepX == 0)
      {
        return false;
      }

      double i;
      int no;
      bool sol;
      double xs, Y = 0;
      double Xmin, Xmax;

      Xmin = GetCol_MinVal(XCol);
      Xmax = GetCol_MaxVal(XCol);

      StepX = Math.Abs(StepX);
      no = (int)Math.Round(1 + (Xmax - Xmin) / StepX);

      Result.Resize(no - 1, 1);

      xs = Xmin;
      for (i = 0; i <= no - 1; i++)
      {
        sol = Point_XtoY(XCol, YCol, xs, ref Y);
        Result.Array[(int)Math.Round(i), 0] = xs;
        Result.Array[(int)Math.Round(i), 1] = Y;
        xs = xs + StepX;
      }
      return true;
    }

    /// <summary>Curve_Sample_Arcs retourne des arcs dont l'espace entre l'arrivée et le départ est StepX en X et StepY en Y</summary>
    /// <param name="XCol">la colonne x</param>
    /// <param name="YCol">la colonne y</param>
    /// <param name="StepX">l'espace souhaité en x</param>
    /// <param name="StepY">l'espace souhaité en y</param>
    /// <param name="Result">la métrice qui réceptionnera les valeurs</param>
    /// <returns>true si l'opération a réussi</returns>
    public bool Curve_Sample_Arcs(int XCol, int YCol, double StepX, double StepY, ref Matrix Result)   //d49
    {
      //Curve_Sample_Arcs place dans Result les coordonnées des courbes dont
      //la longueur en Idx est de StepI dans l'espace xy
      double selapse, epslion, elapse, frac, i, toIdx;
      double toY = 0, toX = 0, yDelta = 0, xDelta = 0;
      bool InsideY;
      double stepi = 0.125d;
      double step2 = 1.4142135623730951d;
      // Sqr (2)

      if (Tools.IOutOf(XCol,0,ColBound))
      {
        return false;
      }
      if (Tools.IOutOf(YCol,0,ColBound))
      {
        return false;
      }
      if (StepX == 0)
      {
        return false;
      }
      if (StepY == 0)
      {
        return false;
      }

      //initialration de la matrice de résultat
      Result.Resize(0, 1);
      Result.Array[0, 0] = Array[0, XCol];
      Result.Array[0, 1] = Array[0, YCol];

      selapse = 0;
      for (i = stepi; i <= LineBound; i += stepi)
      {
        InsideY = Point_ItodV_dI(XCol, i, ref xDelta);
        InsideY = Point_ItodV_dI(YCol, i, ref yDelta);
        epslion = Math.Pow(xDelta / StepX, 2);
        epslion += Math.Pow(yDelta / StepY, 2);
        epslion = Math.Pow(epslion, 0.5) * stepi;
        selapse += epslion;

        //ajout de valeurs la matrice resultat
        while (step2 <= selapse)
        {
          elapse = selapse - step2;
          frac = elapse * stepi / epslion;
          toIdx = i - frac;

          InsideY = Point_ItoV(XCol, toIdx, ref toX);
          InsideY = Point_ItoV(YCol, toIdx, ref toY);
          Result.Resize(Result.LineBound + 1, 1);
          Result.Array[Result.LineBound, 0] = toX;
          Result.Array[Result.LineBound, 1] = toY;
          step2 = step2 + 1.4142135623730951d;
        }
      }
      return true;
    }

    /// <summary>appelle la fonction TwoPointsLine avec le message souhaitée: pour filtrer les points donnés</summary>
    /// <param name="XCol">la colonne x</param>
    /// <param name="YCol">la colonne y</param>
    /// <param name="FXCol">la colonne source pour calculer les points à filtrer</param>
    /// <param name="FYCol">la colonne source pour calculer les points à filtrer</param>
    /// <returns>true si l'opération a réussi</returns>
    public bool Curve_Filter_Pts(int XCol, int YCol, int FXCol, int FYCol)   //d49
    {
      //matrix loop--
      int i;
      //logic!!!!!!!
      bool R;

      if (Tools.IOutOf(XCol, 0, ColBound))
      {
        return false;
      }
      if (Tools.IOutOf(YCol, 0, ColBound))
      {
        return false;
      }
      if (FXCol < 0)
      {
        return false;
      }
      if (FYCol < 0)
      {
        return false;
      }

      //on fait un resize pour les colonnes ax et ay
      int mx = Math.Max(ColBound, FXCol);
      mx = Math.Max(mx, FYCol);
      int ax = mx + 1;
      int ay = ax + 1;
      Resize(LineBound, ay);


      double tnewX = 0, tnewY = 0;
      for (i = 0; i <= LineBound; i++)
      {
        R = Point_ItoV(XCol, i, ref tnewX);
        R = Point_ItoV(YCol, i, ref tnewY);
        Array[i, ax] = tnewX;
        Array[i, ay] = tnewY;
      }


      Col_Copy(FXCol, ax);  //copie le resultat de la colonne ax dans FXCol
      Col_Copy(FYCol, ay);  //on copie le resultat de la colonne ay dans FYCol
      Resize(LineBound, mx);
      return true;
    }

    /// <summary>Curve_Filter_StepI appelle TwoPointsLine avec StepI ajouté sur les cotes de points à afficher</summary>
    /// <param name="XCol">la colonne x</param>
    /// <param name="YCol">la colonne y</param>
    /// <param name="StepIdx">le lit ajouté sur les cotes des points à afficher</param>
    /// <param name="Result">la matrice que l'on souhaite voir contenir les points filtrés</param>
    /// <returns>true si l'opération a réussi</returns>
    public bool Curve_Filter_StepIdx(int XCol, int YCol, double StepIdx, ref Matrix Result)   //d49
    {
      if (Tools.IOutOf(XCol, 0, ColBound))
      {
        return false;
      }
      if (Tools.IOutOf(YCol, 0, ColBound))
      {
        return false;
      }
      if (StepIdx == 0)
      {
        return false;
      }

      int no;
      double xs, Y = 0, i;
      bool sol;
      Result.Resize(0, 1);
      xs = 0;
      no = 0;

      for (i = 0; StepIdx > 0 ? i <= LineBound : i >= LineBound; i += StepIdx)
      {
        sol = Point_ItoV(XCol, i, ref xs);
        sol = Point_ItoV(YCol, i, ref Y);

        Result.Resize(no, 1);
        Result.Array[no, 0] = xs;
        Result.Array[no, 1] = Y;
        no = no + 1;
      }
      return true;
    }

    /// <summary>Curve_Deriv_Pts appelle la méthoe Point_ItodY_dX qui calcule la dérivée</summary>
    /// <param name="XCol">la colonne x</param>
    /// <param name="YCol">la colonne y</param>
    /// <param name="DCol">la colonne qui reçoit la dérivée</param>
    /// <returns>true si l'opération a réussi</returns>
    public bool Curve_Deriv_Pts(int XCol, int YCol, int DCol)   //d49
    {
      if (Tools.IOutOf(XCol, 0, ColBound))
      {
        return false;
      }
      if (Tools.IOutOf(YCol, 0, ColBound))
      {
        return false;
      }
      if (DCol < 0)
      {
        return false;
      }

      int mx = System.Math.Max(ColBound, DCol);
      mx = mx + 1;
      Resize(LineBound, mx);

      double dIdx = 0, dIdy = 0;
      double div;
      int I;
      bool sol;
      for (I = 0; I <= LineBound; I++)
      {
        sol = Point_ItodV_dI(XCol, I, ref dIdx);
        sol = Point_ItodV_dI(YCol, I, ref dIdy);

        if (dIdx == 0)
        {
          div = 0;
        }
        else
        {
          div = dIdy / dIdx;
        }

        Array[I, mx] = div;
      }
      Col_Copy(DCol, mx);
      Resize(LineBound, mx - 1);
      return true;
    }

    /// <summary>
    /// Curve_Deriv_StepIdx appelle la méthode Point_ItodY_dX qui calcule la dérivée avec StepIdx comme espace entre chaque points
    /// </summary>
    /// <param name="XCol">la colonne x</param>
    /// <param name="YCol">la colonne y</param>
    /// <param name="StepIdx">le pas en IDx</param>
    /// <param name="Result">l'instance de Matrix qui va recenvoir les calculs</param>
    /// <returns>true si l'opération a réussi</returns>
    public bool Curve_Deriv_StepIdx(int XCol, int YCol, double StepIdx, ref Matrix Result)   //d49
    {
      if (Tools.IOutOf(XCol, 0, ColBound))
      {
        return false;
      }
      if (Tools.IOutOf(YCol, 0, ColBound))
      {
        return false;
      }
      if (StepIdx == 0)
      {
        return false;
      }

      int no;
      double idx, dIdx = 0, dIdy = 0, div;
      bool sol;
      Result.Resize(0, 1);
      idx = 0;
      no = 0;

      double i;
      for (i = 0; StepIdx > 0 ? i <= LineBound : i >= LineBound; i += StepIdx)
      {
        sol = Point_ItoV(XCol, i, ref idx);
        sol = Point_ItodV_dI(XCol, i, ref dIdx);
        sol = Point_ItodV_dI(YCol, i, ref dIdy);

        if (dIdx == 0)
        {
          div = 0;
        }
        else
        {
          div = dIdy / dIdx;
        }

        Result.Resize(no, 1);
        Result.Array[no, 0] = idx;
        Result.Array[no, 1] = div;
        no = no + 1;
      }

      return true;
    }

    /// <summary>Curve_Integr_Pts calcule une intégrale</summary>
    /// <param name="XCol">la colonne x</param>
    /// <param name="YCol">la colonne y</param>
    /// <param name="ICol">la colonne dont on souhaite obtenir le résultat de l'intégrale</param>
    /// <returns>true si l'opération a réussi</returns>
    public bool Curve_Integr_Pts(int XCol, int YCol, int ICol)   //d49
    {
      if (Tools.IOutOf(XCol, 0, ColBound))
      {
        return false;
      }
      if (Tools.IOutOf(YCol, 0, ColBound))
      {
        return false;
      }
      if (Tools.IOutOf(ICol, 0, ColBound))
      {
        Resize(LineBound, ICol);
      }

      int mx = System.Math.Max(ColBound, ICol);
      mx = mx + 1;
      Resize(LineBound, mx);

      int i;
      double Diffx;
      double Vx, Vx0, Ysx;
      double Vy0, Vy;

      Vx0 = Array[0, XCol];
      Vy0 = Array[0, YCol];
      Ysx = 0;

      Array[0, mx] = Ysx;          //d49

      for (i = 1; i <= LineBound; i++)
      {
        Vx = Array[i, XCol];
        Vy = Array[i, YCol];

        Diffx = (Vx - Vx0) * (Vy + Vy0) / 2;
        Ysx = Ysx + Diffx;

        Array[i, mx] = Ysx;

        Vx0 = Vx;
        Vy0 = Vy;
      }

      Col_Copy(ICol, mx);
      Resize(LineBound, mx - 1);

      return true;
    }

    /// <summary>Courbure de la courbe</summary>
    /// <remarks>return((d2y/dx2)*G/((1+(dy/dx)*G²)^(3/2)))</remarks>
    /// <param name="XCol">colonne des Xs</param>
    /// <param name="YCol">colonne des Ys</param>
    /// <param name="RCol">colonne des resultats</param>
    /// <returns>true si l'opération a réussi</returns>
    public bool Curve_Curvature_Pts(int XCol, int YCol, int RCol)   //d49
    {
      bool sol;
      double XScale, YScale;

      double MaxVal = GetCol_MaxVal(XCol);
      double MinVal = GetCol_MinVal(XCol);
      XScale = MaxVal - MinVal;

      MaxVal = GetCol_MaxVal(YCol);
      MinVal = GetCol_MinVal(YCol);
      YScale = MaxVal - MinVal;

      sol = Curve_Curvature_Pts(XCol, YCol, XScale, YScale, RCol);
      return sol;
    }

    /// <summary>Courbure de la courbe</summary>
    /// <remarks>return((d2y/dx2)*G/((1+(dy/dx)*G²)^(3/2))), dy/dx et d2y/dx2 fonction de l'abscisse de la courbe</remarks>
    /// <param name="XCol">colonne des Xs</param>
    /// <param name="YCol">colonne des Ys</param>
    /// <param name="XScale">Echelle en x</param>
    /// <param name="YScale">Echelle en y</param>
    /// <param name="RCol">colonne des résultats</param>
    /// <returns>true si l'opération a réussi</returns>
    public bool Curve_Curvature_Pts(int XCol, int YCol, double XScale, double YScale, int RCol)   //d49
    {
      double Curvature = 0;
      int i;
      bool sol = true;

      int mx = Math.Max(ColBound, RCol);
      mx = mx + 1;
      Resize(LineBound, mx);

      for (i = 0; i <= LineBound; i++)
      {
        sol = Point_ItoCurvature(XCol, YCol, XScale, YScale, i, ref Curvature);
        if (!sol)
        {
          break;
        }                  //somethiong went wrong in calcuilus
        Array[i, mx] = Curvature;
      }

      if (sol)
      {
        Col_Copy(RCol, mx);
      }

      Resize(LineBound, mx - 1);
      return sol;
    }

    /// <summary>
    /// Curve_ExpOrg_Pts appelle la méthode Point_ItoExOrg et calcule un point d'orgine probable après extrapolation
    /// </summary>
    /// <param name="XCol">la colonne x</param>
    /// <param name="YCol">la colonne y</param>
    /// <param name="XDist">la distance en x souhaitée</param>
    /// <param name="RCol">la colonne pour réceptionner les données</param>
    /// <returns>true si l'opération a réussi</returns>
    public bool Curve_ExpOrg_Pts(int XCol, int YCol, double XDist, int RCol)   //d49
    {
      double expOrg = 0;
      int i;
      bool sol = true;

      int mx = Math.Max(ColBound, RCol);
      mx = mx + 1;
      Resize(LineBound, mx);

      for (i = 0; i <= LineBound; i++)
      {
        sol = Point_ItoExpOrg(XCol, YCol, XDist, i, ref expOrg);
        if (!sol)
        {
          break;
        }                  //somethiong went wrong in calcuilus
        Array[i, mx] = expOrg;
      }

      if (sol)
      {
        Col_Copy(RCol, mx);
      }

      Resize(LineBound, mx - 1);
      return sol;
    }

    //1-fonction utilisée par les fonction de calcul des extrémums


    /// <summary>MaxValNbr calcule la valeur d'un maximum (word à traduire depuis le matlab)</summary>
    /// <param name="V0">valeur source</param>
    /// <param name="V1">valeur source</param>
    /// <param name="V2">valeur source</param>
    /// <returns>le rang de la valeur maximale</returns>
    private int MaxValNbr(double V0, double V1, double V2)   //d49
    {
      int result;

      if (V0 <= V2 & V1 <= V2)
      {
        result = 2;
      }
      else if (V0 <= V1 & V1 > V2)
      {
        result = 1;
      }
      else
      {
        result = 0;
      }

      return result;
    }

    private int MidValNbr(double V0, double V1, double V2)
    {
      int result;

      if (V0 <= V1 & V1 <= V2)
      {
        result = 1;
      }
      else if (V0 > V1 & V1 > V2)
      {
        result = 1;
      }
      else if (V0 <= V1 & V0 > V2)
      {
        result = 0;
      }
      else if (V0 > V1 & V0 <= V2)
      {
        result = 0;
      }
      else
      {
        result = 2;
      }

      return result;
    }

    /// <summary>
    /// MinValNbr calcule les points de minimum entre deux point source (le mot est à traduire sans doute
    /// depuis le code matlab)
    /// </summary>
    /// <param name="V0">valeur source</param>
    /// <param name="V1">valeur source</param>
    /// <param name="V2">valeur source</param>
    /// <returns>le rang de la valeur minimale</returns>
    private int MinValNbr(double V0, double V1, double V2)   //d49
    {
      int result;

      if (V0 > V2 && V1 > V2)
      {
        result = 2;
      }
      else if (V0 > V1 && V1 <= V2)
      {
        result = 1;
      }
      else
      {
        result = 0;
      }

      return result;
    }

    //2 - fonction relative au calcul

    /// <summary>
    /// Point_TopIndex calcul un maximum par la méthode RecurCalc ou par sectionnalisation de la recherche
    /// dans le premier ou le deuxième interval
    /// </summary>
    /// <param name="YCol">la colonne source pour le calcul des extremum</param>
    /// <param name="NearIdx">la valeur de depart pour le calcul d'un extremum local</param>
    /// <param name="ExtremIdx">la valeur de l'extremum trouvé</param>
    /// <param name="NbIter">le nombre d'itérations pour trouver cet extremum</param>
    /// <returns>true si l'opération a réussi</returns>
    public bool Point_TopIndex(int YCol, int NearIdx, ref double ExtremIdx, ref int NbIter)    //d49
    {
      double StepIdx, topIdx;
      double toV0 = 0, toV1 = 0, toV2 = 0;
      bool sol;
      double MaxError = 0.000001;

      ExtremIdx = 0;
      if (Tools.IOutOf(YCol, 0, ColBound))
      {
        return false;
      }
      if (LineBound < 1)
      {
        return false;
      }

      NbIter = 0;
      StepIdx = 0.5;
      topIdx = NearIdx;

      double tIdx0 = topIdx - StepIdx;
      double tIdx2 = topIdx + StepIdx;

      sol = Point_ItoV(YCol, tIdx0, ref toV0);
      sol = Point_ItoV(YCol, topIdx, ref toV1);
      sol = Point_ItoV(YCol, tIdx2, ref toV2);

      while (true)
      {
        NbIter++;
        if (NbIter > 100)
        {
          return false;
        }
        if (topIdx < 0)
        {
          return false;
        }
        if (topIdx > LineBound)
        {
          return false;
        }
        if (MaxValNbr(toV0, toV1, toV2) != 1)
        {
          if (MaxValNbr(toV0, toV1, toV2) == 0)
          {
            topIdx -= StepIdx;
            tIdx0 = topIdx - StepIdx;
            tIdx2 = topIdx + StepIdx;

            toV2 = toV1;
            toV1 = toV0;
            sol = Point_ItoV(YCol, tIdx0, ref toV0);
          }
          else
          {
            topIdx += StepIdx;
            tIdx0 = topIdx - StepIdx;
            tIdx2 = topIdx + StepIdx;

            toV0 = toV1;
            toV1 = toV2;
            sol = Point_ItoV(YCol, tIdx2, ref toV2);
          }
        }
        else
        {
          if (StepIdx < MaxError)
          {
            break;
          }
          StepIdx /= 2;
          tIdx0 = topIdx - StepIdx;
          tIdx2 = topIdx + StepIdx;

          sol = Point_ItoV(YCol, tIdx0, ref toV0);
          sol = Point_ItoV(YCol, tIdx2, ref toV2);
        }
      }

      ExtremIdx = topIdx;
      return true;
    }

    /// <summary>Point_BottomIndex calcul un minimum par la méthode RecurCalc ou par sectionnalisation de la recherche dans le premier ou le deuxième interval</summary>
    /// <param name="YCol">la colonne source pour le calcul des extremum</param>
    /// <param name="NearIdx">la valeur de depart pour le calcul d'un extremum local</param>
    /// <param name="ExtremIdx">la valeur de l'extremum trouvé</param>
    /// <param name="NbIter">le nombre d'itérations pour trouver cet extremum</param>
    /// <returns>true si l'opération a réussi</returns>
    public bool Point_BottomIndex(int YCol, int NearIdx, ref double ExtremIdx, ref int NbIter)   //d49
    {
      double StepIdx, bottomIdx;
      double toV0 = 0, toV1 = 0, toV2 = 0;
      bool sol;
      double MaxError = 0.000001;

      ExtremIdx = 0;
      if (Tools.IOutOf(YCol, 0, ColBound))
      {
        return false;
      }
      if (LineBound < 1)
      {
        return false;
      }
      NbIter = 0;
      StepIdx = 0.5;
      bottomIdx = NearIdx;

      double tIdx0 = bottomIdx - StepIdx;
      double tIdx2 = bottomIdx + StepIdx;

      sol = Point_ItoV(YCol, tIdx0, ref toV0);
      sol = Point_ItoV(YCol, bottomIdx, ref toV1);
      sol = Point_ItoV(YCol, tIdx2, ref toV2);
      while (true)
      {
        NbIter = NbIter + 1;
        if (NbIter > 100)
        {
          return false;
        }
        if (bottomIdx < 0)
        {
          return false;
        }
        if (bottomIdx > LineBound)
        {
          return false;
        }
        if (MinValNbr(toV0, toV1, toV2) != 1)
        {
          if (MinValNbr(toV0, toV1, toV2) == 0)
          {
            bottomIdx -= StepIdx;
            tIdx0 = bottomIdx - StepIdx;
            tIdx2 = bottomIdx + StepIdx;

            toV2 = toV1;
            toV1 = toV0;
            sol = Point_ItoV(YCol, tIdx0, ref toV0);
          }
          else
          {
            bottomIdx += StepIdx;
            tIdx0 = bottomIdx - StepIdx;
            tIdx2 = bottomIdx + StepIdx;

            toV0 = toV1;
            toV1 = toV2;
            sol = Point_ItoV(YCol, tIdx2, ref toV2);
          }
        }
        else
        {
          if (StepIdx < MaxError)
          {
            break;
          }
          StepIdx /= 2;
          tIdx0 = bottomIdx - StepIdx;
          tIdx2 = bottomIdx + StepIdx;

          sol = Point_ItoV(YCol, tIdx0, ref toV0);
          sol = Point_ItoV(YCol, tIdx2, ref toV2);
        }
      }
      ExtremIdx = bottomIdx;
      return true;
    }

    /// <summary>Point_TopXY calcul les coordonnées d'une extrémum par la méthode Point_TopIndex</summary>
    /// <param name="XCol">la colonne x</param>
    /// <param name="YCol">la colonne y</param>
    /// <param name="NearIdx">la valeur proche de l'extremum autour de laquelle le calcul sera fait</param>
    /// <param name="TopX">la coordonnée x</param>
    /// <param name="TopY">la coordonnée y</param>
    /// <param name="NbIter">le nombre d'itération nécessaire pour obtenir le résultat</param>
    /// <returns>true si l'opération a réussi</returns>
    public bool Point_TopXY(int XCol, int YCol, int NearIdx, ref double TopX, ref double TopY, ref int NbIter)   //d49
    {
      TopX = 0;
      TopY = 0;
      double StopIdx = 0;

      // recherche le top par la méthode Point_TopIndex
      bool sol = Point_TopIndex(YCol, NearIdx, ref StopIdx, ref NbIter);
      if (!sol)
      {
        return false;
      }

      //abcisse et ordonée depuis la methode calcul
      sol = Point_ItoV(XCol, StopIdx, ref TopX);
      if (!sol)
      {
        return false;
      }
      sol = Point_ItoV(YCol, StopIdx, ref TopY);

      return sol;         //valeur de retour
    }

    /// <summary>Point_BottomXY calcul les coordonnées d'un minimum par la méthode Point_BottomIndex</summary>
    /// <param name="XCol">la colonne x</param>
    /// <param name="YCol">la colonne y</param>
    /// <param name="NearIdx">la valeur proche de l'extremum autour de laquelle le calcul sera fait</param>
    /// <param name="BottomX">la coordonnée x</param>
    /// <param name="BottomY">la coordonnée y</param>
    /// <param name="NbIter">le nombre d'itération nécessaire pour obtenir le résultat</param>
    /// <returns>true si l'opération a réussi</returns>
    public bool Point_BottomXY(int XCol, int YCol, int NearIdx, ref double BottomX, ref double BottomY, ref int NbIter)   //d49
    {
      BottomX = 0;
      BottomY = 0;
      double StopIdx = 0;

      bool sol = Point_BottomIndex(YCol, NearIdx, ref StopIdx, ref NbIter);
      if (!sol)
      {
        return false;
      }

      sol = Point_ItoV(XCol, StopIdx, ref BottomX);
      if (!sol)
      {
        return false;
      }
      sol = Point_ItoV(YCol, StopIdx, ref BottomY);

      return sol;
    }

    /// <summary>La méthode utilise Point_TopXY pour calculer les extremum s'il s'en trouve dans une courbe</summary>
    /// <param name="XCol">la colonne x</param>
    /// <param name="YCol">la colonne y</param>
    /// <param name="TopCount">le nombre d'extremum trouvés</param>
    /// <param name="Result">la matrice qui recevra les calculs</param>
    /// <returns>true si l'opération a réussi</returns>
    public bool Curve_TopXY(int XCol, int YCol, ref int TopCount, ref Matrix Result)   //d49
    {
      double toV0 = 0, toV1 = 0, toV2 = 0;
      double i, tx = 0, ty = 0;
      int t3;
      bool sol;

      if (Tools.IOutOf(XCol, 0, ColBound))
      {
        return false;
      }
      if (Tools.IOutOf(YCol, 0, ColBound))
      {
        return false;
      }

      Result.Resize(0, 1);
      TopCount = 0;
      t3 = 0;

      for (i = 0; i <= LineBound; i++)
      {
        sol = Point_ItoV(YCol, i - 1, ref toV0);
        sol = Point_ItoV(YCol, i, ref toV1);
        sol = Point_ItoV(YCol, i + 1, ref toV2);

        //est-ce que i est le Idx d'un extremum
        if (MaxValNbr(toV0, toV1, toV2) == 1)
        {
          sol = Point_TopXY(XCol, YCol, (int)Math.Round(i), ref tx, ref ty, ref t3);
          if (!sol)
          {
            continue;
          }
          Result.Resize(TopCount, 1);
          Result.Array[TopCount, 0] = tx;
          Result.Array[TopCount, 1] = ty;
          TopCount = TopCount + 1;
        }
      }
      return true;
    }

    /// <summary>La méthode utilise Point_BottomXY pour calculer les extremum s'il s'en trouve dans une courbe</summary>
    /// <param name="XCol">la colonne x</param>
    /// <param name="YCol">la colonne y</param>
    /// <param name="BottomCount">le nombre d'extremum trouvés</param>
    /// <param name="Result">la matrice qui recevra les calculs</param>
    /// <returns>true si l'opération a réussi</returns>
    public bool Curve_BottomXY(int XCol, int YCol, ref int BottomCount, ref Matrix Result)   //d49
    {
      double toV0 = 0, toV1 = 0, toV2 = 0;
      double i, tx = 0, ty = 0;
      int t3;
      bool ret;
      if (Tools.IOutOf(XCol, 0, ColBound))
      {
        return false;
      }
      if (Tools.IOutOf(YCol, 0, ColBound))
      {
        return false;
      }

      Result.Resize(0, 1);
      BottomCount = 0;
      t3 = 0;

      for (i = 0; i <= LineBound; i++)
      {
        ret = Point_ItoV(YCol, i - 1, ref toV0);
        ret = Point_ItoV(YCol, i, ref toV1);
        ret = Point_ItoV(YCol, i + 1, ref toV2);

        //est-ce que i est le Idx d'un extremum
        if (MinValNbr(toV0, toV1, toV2) == 1)
        {
          ret = Point_BottomXY(XCol, YCol, (int)Math.Round(i), ref tx, ref ty, ref t3);
          if (!ret)
          {
            continue;
          }
          Result.Resize(BottomCount, 1);
          Result.Array[BottomCount, 0] = tx;
          Result.Array[BottomCount, 1] = ty;
          BottomCount = BottomCount + 1;
        }
      }
      return true;
    }




    /// <summary>
    /// FFT Only works on matrix size 2^n and arrays 0 thru m-1.  Recommended for use
    /// on array sizes of less than 128.  Larger arrays will require a numeric type.
    /// </summary>
    /// <param name="rCol">real datas: input, output</param>
    /// <param name="iCol">imaginary datas: input, output</param>
    /// <param name="DirFlag">inverse FFT direction flag</param>
    /// <returns>true si l'opérartion est possible</returns>
    public bool FFT(int rCol, int iCol, bool DirFlag)   //d49
    {
      if (Tools.IOutOf(rCol, 0, ColBound))
      {
        return false;
      }
      if (Tools.IOutOf(iCol, 0, ColBound))
      {
        return false;
      }

      int m;
      int n, i, j, k, l;
      //obtenir le nombre de lignes
      int ml = LineBound + 1;

      //vérification de la puissance de 2
      l = (int)Math.Round(Math.Log(ml) / Math.Log(2));
      m = (int)Math.Round(Math.Pow(2, l));
      if (m != ml)
      {
        return false;
      }

      //bit reverse the index
      n = (int)Math.Round(m / 2.0);
      i = 0;
      double temp, tempI;
      for (j = 0; j <= m - 2; j++)
      {
        if (j < i)
        {
          temp = Array[j, rCol];
          tempI = Array[j, iCol];
          Array[j, rCol] = Array[i, rCol];
          Array[j, iCol] = Array[i, iCol];
          Array[i, rCol] = temp;
          Array[i, iCol] = tempI;
        }
        k = n;
        for (; i >= k; i -= k, k = (int)Math.Round(k / 2.0))
        {
        }
        i += k;
      }

      //find FFT
      double ar = -1.0;
      double ai = 0.0;
      k = 1;
      int half;
      double t1;
      for (int stage = 0; stage <= l - 1; stage++)
      {
        half = k;
        k = 2 * k;

        double fr = 1;
        double fi = 0;
        for (n = 0; n <= half - 1; n++)
        {
          j = n;
          while (j < m)
          {
            i = j + half;
            temp = fr * Array[i, rCol] - fi * Array[i, iCol];
            tempI = fr * Array[i, iCol] + fi * Array[i, rCol];
            Array[i, rCol] = Array[j, rCol] - temp;
            Array[i, iCol] = Array[j, iCol] - tempI;
            Array[j, rCol] = Array[j, rCol] + temp;
            Array[j, iCol] = Array[j, iCol] + tempI;
            j = j + k;
          }
          t1 = fr * ar - fi * ai;
          fi = fr * ai + fi * ar;
          fr = t1;
        }

        ai = Math.Sqrt((1 - ar) / 2);
        if (DirFlag)
        {
          ai = -ai;
        }

        ar = Math.Sqrt((1 + ar) / 2);
      }

      //si FFT
      if (DirFlag)
      {
        for (j = 0; j <= m - 1; j++)
        {
          Array[j, rCol] = Array[j, rCol] / m;
          Array[j, iCol] = Array[j, iCol] / m;
        }
      }

      return true;
    }

    /// <summary>Curve_FFT_Forward</summary>
    /// <param name="XCol">la colonne x</param>
    /// <param name="YCol">la colonne y</param>
    /// <param name="Pof2">la puissance de deux</param>
    /// <param name="Result">la matrice contenant les résultats</param>
    /// <returns>true si l'opération a réussi</returns>
    public bool Curve_FFT_Forward(int XCol, int YCol, int Pof2, ref Curve Result)   //d49
    {
      double reWork, imWork;
      int i, Count, rCol, iCol, uCol;
      int XSampleCol = 0;
      int StepICol = 1;
      int ResampledXCol = 2;
      int RealCol = 3;
      int ImgCol = 4;
      int MagCol = 5;
      rCol = RealCol;
      iCol = ImgCol;
      uCol = MagCol;

      if (Tools.IOutOf(XCol, 0, ColBound))
      {
        return false;
      }
      if (Tools.IOutOf(YCol, 0, ColBound))
      {
        return false;
      }
      if (Pof2 < 2)
      {
        return false;
      }

      //Count is equal to two to the power of Pof2
      Count = (int)Math.Round(Math.Pow(2, Pof2));

      //XCol and YCol are sampled into matrix Result and X and Y coordinates are recalculated
      //using StepX specified by user, Result of the sampling is stored in matrix Result
      bool sol;

      double MaxVal = GetCol_MaxVal(XCol);
      double MinVal = GetCol_MinVal(XCol);
      double StepX = (MaxVal - MinVal) / (Count - 1);
      Matrix Sampled = Result;
      sol = Curve_Sample_StepX(XCol, YCol, StepX, ref Sampled);
      Result = (Curve)Sampled;
      if (!sol)
      {
        return false;
      }

      Result.Resize(Count - 1, uCol);        //yes, uCol: last col is MagCol, first col is 0

      //x coordinates corresponds to index in Result.Array matrix
      Result.Col_SetToSteps(ResampledXCol, 0, 1d / (Count - 1));
      Result.Col_Copy(rCol, StepICol);
      Result.Col_SetValue(iCol, 0);

      //calcul de la fft
      sol = Result.FFT(rCol, iCol, true);
      if (!sol)
      {
        return false;
      }

      //settting magnitude
      for (i = 0; i <= Result.LineBound; i++)
      {
        reWork = Result.Array[i, rCol];
        imWork = Result.Array[i, iCol];
        Result.Array[i, MagCol] = Math.Sqrt(Math.Pow(reWork, 2) + Math.Pow(imWork, 2));
      }

      return sol;
    }

    /// <summary>Curve_FFT_Reverse descendre de Fourier</summary>
    /// <returns>true si l'opération a réussi</returns>
    public bool Curve_FFT_Reverse()   //d49
    {
      int i;
      int MagCol = 3;
      i = 4;
      return FFT(MagCol, i, false);
    }

  }

}
