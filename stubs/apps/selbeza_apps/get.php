[{"name":"App 1","image":"http://selbeza.example/icons/1.png","bundle":"com.example.app1"},
{"name":"App 2","image":"http://selbeza.example/icons/2.png","bundle":"com.example.app2"},
{"name":"App 3","image":"http://selbeza.example/icons/3.png","bundle":"com.example.app3"},
{"name":"App 4","image":"http://selbeza.example/icons/4.png","bundle":"com.example.app4"},
{"name":"App 5","image":"http://selbeza.example/icons/5.png","bundle":"com.example.app5"},
{"name":"App 6","image":"http://selbeza.example/icons/6.png","bundle":"com.example.app6"},
{"name":"App 7","image":"http://selbeza.example/icons/7.png","bundle":"com.example.app7"},
{"name":"App 8","image":"http://selbeza.example/icons/8.png","bundle":"com.example.app8"}]
