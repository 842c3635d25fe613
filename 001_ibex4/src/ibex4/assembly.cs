namespace ibex4 {}
