using System;

namespace ElriLix.Geneva.WinCE.Tools
{
    /// <summary>
    /// Class qui gère une tableau 2D.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class TwoDimensionsArray<T> where T : class
    {
        /// <summary>
        /// Liste contenant 2 dimensions.
        /// </summary>
        private readonly T[,] _tab; 

        /// <summary>
        /// Initializes a new instance of the <see cref="TwoDimensionsArray&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="width">Largeur du tableau.</param>
        /// <param name="height">Hauteur du tableau.</param>
        public TwoDimensionsArray(int width, int height)
        {
            _tab = new T[width,height];
        }

        /// <summary>
        /// Add an item to the table.
        /// </summary>
        /// <param name="column">Column.</param>
        /// <param name="row">Row.</param>
        /// <param name="item">Item.</param>
        public void AddItem(int column, int row, T item)
        {
            _tab[column, row] = item;
        }

        /// <summary>
        /// Remove an item to the table.
        /// </summary>
        /// <param name="column">Column.</param>
        /// <param name="row">Row.</param>
        public void RemoveItem(int column, int row)
        {
            _tab[column, row] = null;
        }

        /// <summary>
        /// Retourner les index de l'item dans la table.
        /// </summary>
        /// <param name="current">Current.</param>
        /// <param name="column">Column.</param>
        /// <param name="row">Row.</param>
        private void GetItemCoordinatesFromTable(T current, out int column, out int row)
        {
            column = -1;
            row = -1;
            for (int i = 0; i < _tab.GetLength(0); i++)
            {
                for (int j = 0; j < _tab.GetLength(1); j++)
                {
                    // Is the desired item?
                    if (ReferenceEquals(_tab[i, j], current))
                    {
                        column = i;
                        row = j;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Récupérer l'élement le plus proche dans un ordre bien déterminé.
        /// </summary>
        /// <param name="current">Current.</param>
        /// <param name="direction">Direction.</param>
        /// <param name="predicate">Predicate for is usable.</param>
        /// <returns>Item.</returns>
        public T Next(T current, Direction direction, Func<T, bool> predicate)
        {
            // Nothing to get
            if (current == null)
            {
                return null;
            }
            
            // Nothing to get
            if (direction == Direction.None)
            {
                return current;
            }

            T item;
            bool test;
            int column;
            int row;
            GetItemCoordinatesFromTable(current, out column, out row);
            if (column < 0 || row < 0)
            {
                // Item absent de la table.
                return current;
            }

            do
            {
                switch (direction)
                {
                   case Direction.Up:
                        row--;
                        if (row < 0)
                        {
                            // On retourne en bas 
                            row = _tab.GetLength(1) - 1;
                        }

                       break;
                   case Direction.Down:
                        row++;
                        if (row > _tab.GetLength(1) - 1)
                        {
                           // On retourne en haut.
                           row = 0;
                        }

                       break;
                   case Direction.Left:
                        column--;
                        if (column < 0)
                        {
                            // On retourne à droite
                            column = _tab.GetLength(0) - 1;

                            // On passe à la ligne suivante.
                            row--;

                            if (row < 0)
                            {
                                // On retourne en bas 
                                row = _tab.GetLength(1) - 1;
                            }
                        }

                       break;
                   case Direction.Right:
                        column++;
                        if (column > _tab.GetLength(0) - 1)
                        {
                            // On retourne à gauche.
                            column = 0;

                            // On passe à la ligne suivante.
                            row++;

                            if (row > _tab.GetLength(1) - 1)
                            {
                                // On retourne en haut.
                                row = 0;
                            }
                        }

                       break;
                }

                item = _tab[column, row];
                test = predicate == null || predicate(item);
            }
            while (!test && !ReferenceEquals(item, current));

            return item;
        }
    }
}
