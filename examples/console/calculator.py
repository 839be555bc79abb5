# Calls the sample service's operations through the first client the console built.
calc = proxies[0]
print("2 + 3 = %d" % calc.Add(2, 3))
print(calc.Greet("BraviNo"))
