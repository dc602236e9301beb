/*
 * Pools reusable objects by exact runtime type. Fetch takes out the first stored item whose type
 * matches, or creates a new one if none does, and Insert puts items back.
 */
using System;
using System.Collections.Generic;

namespace NorvoTra.System {
    public class SmartPool<T> where T : new() {
        private List<T> _list;

        public void Clear() {
            this._list.Clear();
        }

        public int Count {
            get { return this._list.Count; }
        }

        public SmartPool() {
            this._list = new List<T>();
        }

        public SmartPool( int size ) {
            this._list = new List<T>( size );
            for ( int i = 0; i < size; i++ ) {
                this._list.Add( new T() );
            }
        }

        public T Fetch( Type objType ) {
            for ( int i = 0; i < _list.Count; i++ ) {
                if ( _list[i].GetType() == objType ) {
                    T item = _list[i];
                    _list.RemoveAt( i );
                    return item;
                }
            }
            // objType needs a public parameterless constructor and must be T or derive from it, or
            // the creation or the cast fails.
            return (T)Activator.CreateInstance( objType );
        }

        public void Insert( T item ) {
            this._list.Add( item );
        }

    }
}
