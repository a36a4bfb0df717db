*** Visual Tool Basic Compiler v.4.0.0 ***   -   by Velrazo srl
pagina1 ABS
