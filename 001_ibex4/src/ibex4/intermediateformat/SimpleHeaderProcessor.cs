/*
 * Handles one element name fixed at construction, paired with a header_type: assignHeaderType
 * stamps that type onto the header only on an exact, case-sensitive name match, and
 * updateHeaderStack appends every header to the list without touching the stack.
 */
using System;
using System.Collections;
using ibex4.collections;
using ibex4.formattingobjects;

namespace ibex4.intermediateformat{
	internal abstract class SimpleHeaderProcessor : HeaderProcessor {
	
		protected String _name;
		private header_type _type;

		/// <summary>
		/// name must not be null, since both matching methods call Equals on it.
		/// </summary>
		public SimpleHeaderProcessor(string name, header_type type){
			_name = name;
			_type = type;
		}

		public override bool matchesElementName(string name){
			return _name.Equals(name);
		}

		public override bool assignHeaderType(IntermediateFormatHeader header, string name, ExtendedMap<string, string> attributes){
			if(_name.Equals(name)) {
				header.type = _type;
				return true;
			}
			return false;
		}

		public override void updateHeaderStack(IntermediateFormatHeader header, Stack headerStack, ExtendedList<object> headers){
			headers.push_back(header);
		}

		public override string getName(){
			return _name;
		}
	}
}
