/*
 * A generic list that adds no members to List<T>.
 */
using System.Collections.Generic;

class TestList<T> : List<T>
{

}
