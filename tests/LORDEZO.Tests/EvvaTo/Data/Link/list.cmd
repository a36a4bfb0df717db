LIST v.2.10
pagina1 ABS
pagina2 ABS
